using UnityEngine;

/**
 * BalloonsGameDifficultyDesc.
 */
public class BalloonsGameDifficultyDesc : GameDifficultyDesc
{
}
