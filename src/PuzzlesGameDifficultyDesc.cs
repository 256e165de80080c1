/*
 * Difficulty settings holding only the gaze activation time, default 0.25.
 */
using UnityEngine;
public class PuzzlesGameDifficultyDesc : GameDifficultyDesc {

	[SerializeField]
	protected float gazeActivationTime = 0.25f;

	public override float GetGazeActivationTime () {
		return gazeActivationTime;
	}
}
