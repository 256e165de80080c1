/*
 * Holds torches difficulty settings, overriding the gaze activation time with a serialized value
 * defaulting to 0.1.
 */
using UnityEngine;

public class TorchesGameDifficultyDesc : GameDifficultyDesc
{
    [SerializeField]
    protected float gazeActivationTime = 0.1f;

    public override float GetGazeActivationTime()
    {
        return gazeActivationTime;
    }
}
