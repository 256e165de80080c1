/*
 * Defines the surprise egg game's difficulty type, adding nothing to GameDifficultyDesc.
 */
using UnityEngine;

public class SurpriseEggGameDifficultyDesc : GameDifficultyDesc
{
    #region PUBLIC
    #endregion
}
