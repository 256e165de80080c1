/*
 * Gives typed access to the torches game's controller singleton, its current TorchesGameStage and
 * its TorchesGameDifficultyDesc. Each returns null when the object is of another type.
 */
using UnityEngine;

public class TorchesGameController : StagedGameController
{
    #region STATIC_METHODS
    public static TorchesGameController GetInstance()
    {
        return GameController.GetInstance() as TorchesGameController;
    }
    #endregion

    #region PUBLIC
    public new TorchesGameStage GetStage()
    {
        return base.GetStage() as TorchesGameStage;
    }

    public new TorchesGameDifficultyDesc GetDifficulty()
    {
        return GameDifficultyController.GetInstance().GetDifficulty() as TorchesGameDifficultyDesc;
    }
    #endregion
}
