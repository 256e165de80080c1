/*
 * Typed access to the shared controller singleton and difficulty for the cleaning game; the stage
 * reads its item count from that difficulty and calls OnStageCompleted here.
 */
using UnityEngine;

/**
 * CleaningGameController.
 */
public class CleaningGameController : StagedGameController
{
    /**
     * Returns singleton.
     */
    public static new CleaningGameController GetInstance()
    {
    	return (CleaningGameController) GameController.GetInstance();
    }

    /**
     * Returns instance of the current difficulty.
     */
    public new CleaningGameDifficultyDesc GetDifficulty()
    {
    	return (CleaningGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }
}
