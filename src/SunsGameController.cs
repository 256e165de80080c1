/*
 * On each difficulty change, deactivates every difficulty's level container and then activates the
 * current one's, leaving only that level shown.
 */
using UnityEngine;

public class SunsGameController : GameController
{
    protected override void OnDifficultyChanged()
    {
        base.OnDifficultyChanged();

        // hide all level contaners
        foreach (SunsGameDifficultyDesc difficulty in GameDifficultyController.GetInstance().GetDifficulties())
        {
            // Every difficulty must be a SunsGameDifficultyDesc with a container, since the loop
            // casts each one explicitly.
            difficulty.GetLevelContainer().SetActive(false);
        }

        // show current level container
        GetDifficulty().GetLevelContainer().SetActive(true);
    }

    #region STATIC_METHODS
    public static SunsGameController GetInstance()
    {
        return GameController.GetInstance() as SunsGameController;
    }
    #endregion

    #region PUBLIC
    public new SunsGameDifficultyDesc GetDifficulty()
    {
        return GameDifficultyController.GetInstance().GetDifficulty() as SunsGameDifficultyDesc;
    }
    #endregion
}
