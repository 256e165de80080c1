/*
 * Defines the stars game's difficulty type, adding nothing to GameDifficultyDesc.
 */
using UnityEngine;

public class StarsGameDifficultyDesc : GameDifficultyDesc
{
    #region METHODS
    #endregion
}
