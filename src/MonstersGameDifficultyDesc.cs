/*
 * Difficulty settings for the monsters game: the range of walking speeds and the gaze activation
 * time.
 */
using UnityEngine;
public class MonstersGameDifficultyDesc : InfiniteGameDifficultyDesc {

	[SerializeField]
	protected GameDifficultyDesc.FloatRange velocity = new GameDifficultyDesc.FloatRange(1, 1);

	[SerializeField]
	protected float gazeActivationTime = 0.1f;

	public GameDifficultyDesc.FloatRange GetVelocity () {
		return velocity;
	}

	public override float GetGazeActivationTime () {
		return gazeActivationTime;
	}
}
