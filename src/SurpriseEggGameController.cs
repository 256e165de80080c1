/*
 * Gives typed access to the surprise egg game's controller singleton and its
 * SurpriseEggGameDifficultyDesc. Each returns null for another type.
 */
using UnityEngine;

public class SurpriseEggGameController : FiniteGameController
{
    #region PUBLIC_METHODS
    public static SurpriseEggGameController GetInstance()
    {
        return GameController.GetInstance() as SurpriseEggGameController;
    }
    #endregion

    #region GAME_CONTROLLER
    public new SurpriseEggGameDifficultyDesc GetDifficulty()
    {
        return GameDifficultyController.GetInstance().GetDifficulty() as SurpriseEggGameDifficultyDesc;
    }
    #endregion
}
