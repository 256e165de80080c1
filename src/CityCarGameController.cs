using UnityEngine;

/**
 * CityCarGameController.
 */
public class CityCarGameController : StagedGameController
{
    /// <summary>
    /// Scene reference shared by every stage.
    /// </summary>
    [SerializeField] protected PoliceCarGameObject policeCar;

    /**
     * Returns singleton.
     */
    public static new CityCarGameController GetInstance()
    {
    	// Throws InvalidCastException if another game's controller is active.
    	return (CityCarGameController) GameController.GetInstance();
    }
    
    /**
     * Returns instance of the current difficulty.
     */
    public new CityCarGameDifficultyDesc GetDifficulty()
    {
    	// Assumes the active difficulty was authored as a CityCar difficulty.
    	return (CityCarGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }

    /**
     * Returns current configuration.
     */
    public new CityCarGameStage GetStage()
    {
    	// Assumes every stage of this game is a CityCarGameStage.
    	return (CityCarGameStage) base.GetStage();
    }

    /**
     * Returns player game object.
     */
    public PoliceCarGameObject GetPoliceCar()
    {
    	// Stages subscribe to its onFinished to detect a completed route.
    	return policeCar;
    }
}
