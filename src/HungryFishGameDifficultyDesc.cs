/*
 * Fish settings: the swimming speed range, the fraction of scale lost per second while focused,
 * and the vertical scale below which a fish activates.
 */
using UnityEngine;
public class HungryFishGameDifficultyDesc : InfiniteGameDifficultyDesc {

	[SerializeField]
	protected GameDifficultyDesc.FloatRange velocity = new GameDifficultyDesc.FloatRange(1, 1);

	[SerializeField]
	protected float scaleDownSpeed = 1.0f;

	[SerializeField]
	protected float deathScale = 0.5f;

	public GameDifficultyDesc.FloatRange GetVelocity () {
		return velocity;
	}

	public float GetScaleDownSpeed () {
		return scaleDownSpeed;
	}

	public float GetDeathScale () {
		return deathScale;
	}
}
