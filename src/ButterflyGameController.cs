using UnityEngine;

/**
 * ButterflyGameController.
 */
public class ButterflyGameController : StagedGameController
{
    /// <summary>
    /// Scene reference shared by every stage.
    /// </summary>
    [SerializeField] protected ButterflyGameObject butterfly;

    /**
     * Returns singleton.
     */
    public static new ButterflyGameController GetInstance()
    {
    	// Throws InvalidCastException if another game's controller is active.
    	return (ButterflyGameController) GameController.GetInstance();
    }
    
    /**
     * Returns instance of the current difficulty.
     */
    public new ButterflyGameDifficultyDesc GetDifficulty()
    {
    	// Assumes the active difficulty was authored as a Butterfly difficulty.
    	return (ButterflyGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }

    /**
     * Returns current configuration.
     */
    public new ButterflyGameStage GetStage()
    {
    	// Assumes every stage of this game is a ButterflyGameStage.
    	return (ButterflyGameStage) base.GetStage();
    }

    /**
     * Returns player game object.
     */
    public ButterflyGameObject GetButterfly()
    {
    	// Stages subscribe to its onFinished to detect a completed path.
    	return butterfly;
    }

	// Process difficulty change
    protected override void OnDifficultyChanged ()
    {
    	// super
    	base.OnDifficultyChanged();
    	
    	// new stage
    	this.ShowStage (this.GetStage());
    }
}
