/*
 * Gives typed access to the scarecrow game's controller singleton and its
 * ScarecrowGameDifficultyDesc. Either returns null when the active object is of another type.
 */
using UnityEngine;

public class ScarecrowGameController : InfiniteGameController
{
    #region PUBLIC_METHODS
    public static ScarecrowGameController GetInstance()
    {
        return GameController.GetInstance() as ScarecrowGameController;
    }
    #endregion

    #region INFINITE_GAME_CONTROLLER
    public new ScarecrowGameDifficultyDesc GetDifficulty()
    {
        return GameDifficultyController.GetInstance().GetDifficulty() as ScarecrowGameDifficultyDesc;
    }
    #endregion
}
