/*
 * Holds scarecrow difficulty settings: a serialized crow velocity range (default FloatRange(1, 1))
 * and a gaze activation time, 0.1 by default, returned through the base override.
 */
using UnityEngine;

public class ScarecrowGameDifficultyDesc : InfiniteGameDifficultyDesc
{
    [SerializeField]
    protected GameDifficultyDesc.FloatRange velocity = new GameDifficultyDesc.FloatRange(1f, 1f);
    [SerializeField]
    protected float gazeActivationTime = 0.1f;

    public new FloatRange GetVelocity()
    {
        return this.velocity;
    }

    public override float GetGazeActivationTime()
    {
        return gazeActivationTime;
    }
}
