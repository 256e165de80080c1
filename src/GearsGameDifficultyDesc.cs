/*
 * Difficulty settings for the gears game: the gaze activation time and the range for how many
 * gears a round uses.
 */
using UnityEngine;

public class GearsGameDifficultyDesc : GameDifficultyDesc {
	
	[SerializeField]
	protected float gazeActivationTime = 0.1f;

	[SerializeField]
	protected GameDifficultyDesc.IntRange maxObjects = new GameDifficultyDesc.IntRange(1, 1);

	public override float GetGazeActivationTime () {
		return gazeActivationTime;
	}

	public GameDifficultyDesc.IntRange GetMaxObjects () {
		return maxObjects;
	}
}
