/*
 * Holds suns difficulty settings: the GameObject containing that difficulty's level, toggled by
 * SunsGameController, and a gaze activation time defaulting to 0.1.
 */
using UnityEngine;

public class SunsGameDifficultyDesc : GameDifficultyDesc
{
    [SerializeField]
    protected GameObject levelContainer;
    [SerializeField]
    protected float gazeActivationTime = 0.1f;

    public override float GetGazeActivationTime()
    {
        return gazeActivationTime;
    }

    public GameObject GetLevelContainer()
    {
        return levelContainer;
    }
}
