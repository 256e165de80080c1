/*
 * Per-difficulty car settings: velocity is the focused speed and the reference for engine pitch
 * and volume; acceleration feeds path following.
 */
using UnityEngine;

/**
 * CityCarGameDifficultyDesc.
 */
public class CityCarGameDifficultyDesc : GameDifficultyDesc
{
    // Speed
	[SerializeField] protected float velocity = 2.0f;
	[SerializeField] protected float acceleration = 5.0f;
	
	// Acceleration
	public float GetAcceleration()
	{
		return this.acceleration;
	}

	// Velocity
	public float GetVelocity()
	{
		return this.velocity;
	}
}
