using UnityEngine;

/**
 * CocoonsGameController.
 */
public class CocoonsGameController : FiniteGameController
{
    // Cocoons side (each loop will flip it around to achieve fake infinite cocoons). 1 = right, -1 = left
    protected int cooconsSide = 1;

    /**
     * Returns singleton.
     */
    public static new CocoonsGameController GetInstance()
    {
    	// Throws InvalidCastException if another game's controller is active.
    	return (CocoonsGameController) GameController.GetInstance();
    }

    /**
     * Returns instance of the current difficulty.
     */
    public new CocoonsGameDifficultyDesc GetDifficulty()
    {
    	// Assumes the active difficulty was authored as a Cocoons difficulty.
    	return (CocoonsGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }

    /**
     * Returns current cocoons side.
     */
    public int GetCooconsSide()
    {
        // Only ever 1 or -1, flipped on each completion.
        return this.cooconsSide;
    }

    // on complete
    protected override void OnCompleted()
    {
        // super
        base.OnCompleted();

        // flip cocoons side
        this.cooconsSide *= -1;

        // reset timers
        CancelInvoke("ShowRepeatButton");

        // configure game again
        Invoke("Setup", this.showRepeatButtonDelay);
    }
}
