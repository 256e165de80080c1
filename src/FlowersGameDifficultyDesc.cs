/*
 * Flowers difficulty settings holding only the gaze activation time, default 0.1.
 */
using UnityEngine;
public class FlowersGameDifficultyDesc : GameDifficultyDesc {

	[SerializeField]
	protected float gazeActivationTime = 0.1f;

	public override float GetGazeActivationTime () {
		return gazeActivationTime;
	}
}
