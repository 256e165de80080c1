/*
 * Typed access to the shared controller singleton and difficulty for the balloons game; both casts
 * throw InvalidCastException if the active instances are of other types.
 */
using UnityEngine;

/**
 * BalloonsGameController.
 */
public class BalloonsGameController : FiniteGameController
{
    /**
     * Returns singleton.
     */
    public static new BalloonsGameController GetInstance()
    {
    	return (BalloonsGameController) GameController.GetInstance();
    }

    /**
     * Returns instance of the current difficulty.
     */
    public new BalloonsGameDifficultyDesc GetDifficulty()
    {
    	return (BalloonsGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }    
}
