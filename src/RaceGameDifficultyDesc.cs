/*
 * Race settings per difficulty, editable in the inspector: the car's requested speed (default 2),
 * its acceleration (5) and the number of laps (3).
 */
using UnityEngine;

public class RaceGameDifficultyDesc : GameDifficultyDesc
{
    [SerializeField]
    protected float velocity = 2;
    [SerializeField]
    protected float acceleration = 5;
    [SerializeField]
    protected int laps = 3;

    #region PUBLIC
    public float GetAcceleration()
    {
        return this.acceleration;
    }

    public float GetVelocity()
    {
        return this.velocity;
    }

    public int GetLaps()
    {
        return this.laps;
    }
    #endregion
}
