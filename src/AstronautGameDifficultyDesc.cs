using UnityEngine;

/**
 * AstronautGameDifficultyDesc.
 */
public class AstronautGameDifficultyDesc : InfiniteGameDifficultyDesc
{
	// default velocity
	[SerializeField] protected GameDifficultyDesc.FloatRange velocity = new GameDifficultyDesc.FloatRange(1.0f, 1.0f);
	
    // Gaze activation time
    [SerializeField] protected float gazeActivationTime = 0.1f;
    	
	// velocity
	public GameDifficultyDesc.FloatRange GetVelocity()
	{
		// A range; SpaceGameObject converts it to a single float speed.
		return velocity;
	}

    // Gaze activation time (s)
    public override float GetGazeActivationTime()
    {
        // Seconds of gaze before activation, overriding the base default.
        return gazeActivationTime;
    }
}
