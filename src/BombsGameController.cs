/*
 * Typed access to the shared controller singleton and current difficulty for the bombs game; each
 * cast throws if the active instance is another type.
 */
using UnityEngine;

/**
 * BombsGameController.
 */
public class BombsGameController : InfiniteGameController
{
    /**
     * Returns singleton.
     */
    public static new BombsGameController GetInstance()
    {
    	return (BombsGameController) GameController.GetInstance();
    }

    /**
     * Returns instance of the current difficulty.
     */
    public new BombsGameDifficultyDesc GetDifficulty()
    {
    	return (BombsGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }
}
