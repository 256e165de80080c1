using UnityEngine;

/**
 * BombsGameDifficultyDesc.
 */
public class BombsGameDifficultyDesc : InfiniteGameDifficultyDesc
{
}
