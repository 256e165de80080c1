using UnityEngine;

/**
 * CleaningGameDifficultyDesc.
 */
public class CleaningGameDifficultyDesc : GameDifficultyDesc
{
	// Gaze activation time
	[SerializeField] protected float gazeActivationTime = 0.25f;

    // Number of cleaning objects
    [SerializeField] protected int maxObjects = 3;

    // Gaze activation time (s)
    public override float GetGazeActivationTime()
    {
        // Seconds of gaze before an item activates.
        return this.gazeActivationTime;
    }

    // Get number of cleaning objects
    public int GetMaxObjects()
    {
        // Items per stage; must not exceed the stage's item list or GetRange throws.
        return this.maxObjects;
    }
}
