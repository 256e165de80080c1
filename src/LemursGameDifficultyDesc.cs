/*
 * Difficulty settings for the lemurs game: how many lemurs may show at once (1 to 5 in the
 * inspector), the delay range between pop-ups, the gaze activation time and seconds before a lemur
 * hides.
 */
using UnityEngine;

public class LemursGameDifficultyDesc : GameDifficultyDesc {

	[SerializeField]
	[Range(1, 5)]
	protected int maxObjects = 1;

	[SerializeField]
	protected GameDifficultyDesc.FloatRange objectCreationDelay = new GameDifficultyDesc.FloatRange(1, 2.5f);

	[SerializeField]
	protected float gazeActivationTime = 0.4f;

	[SerializeField]
	protected float hideDelay = 5f;

	public int GetMaxObjects () {
		return maxObjects;
	}

	public float GetObjectCreationDelay () {
		return (float) objectCreationDelay;
	}

	public override float GetGazeActivationTime () {
		return gazeActivationTime;
	}

	public float GetHideDelay () {
		return hideDelay;
	}
}
