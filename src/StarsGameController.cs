/*
 * Gives typed access to the stars game's controller singleton and its StarsGameDifficultyDesc.
 * Each returns null for another type.
 */
using UnityEngine;

public class StarsGameController : FiniteGameController
{
    #region PUBLIC_METHODS
    public static StarsGameController GetInstance()
    {
        return GameController.GetInstance() as StarsGameController;
    }
    #endregion

    #region GAME_CONTROLLER
    public new StarsGameDifficultyDesc GetDifficulty()
    {
        return GameDifficultyController.GetInstance().GetDifficulty() as StarsGameDifficultyDesc;
    }
    #endregion
}
