/*
 * A monster that enters at one of four spawn points and walks horizontally across, finishing past
 * x ±11. It moves only while unpaused and playing its idle animation; once activated its gaze
 * component is disabled.
 */
using UnityEngine;

public class MonsterGameObject : SpineGameObject {

	protected Vector3 velocity = Vector3.zero;

	/// <summary>
	/// Shared by all monsters, so two successive spawns never use the same point.
	/// </summary>
	private static Vector2 lastPosition = Vector2.zero;

	protected override void Setup () {
		base.Setup();
		
		Vector2 position;

		do {
			// Each component is -1 or 1, giving x ±10.5 and y -4.4 or -0.4.
			position = new Vector2(Mathf.Sign(Random.Range(-1, 1)), Mathf.Sign(Random.Range(-1, 1)));
		}
		while (position.Equals(lastPosition));
		
		lastPosition = position;
		
		gameObject.transform.localPosition = new Vector3(position.x * 10.5f, -2.4f + 2f * position.y, Random.Range(-0.025f, -0.015f));
		velocity = new Vector3(-position.x * (float) MonstersGameController.GetInstance().GetDifficulty().GetVelocity(), 0f, 0f);
	}

	protected override void Update () {
		base.Update();
		if (GameController.GetInstance().IsPaused()) {
			return;
		}

		if (spineController.GetAnimation() == IdleAnimation) {
			gameObject.transform.localPosition += velocity * Time.deltaTime;
		}
		if (Mathf.Abs(gameObject.transform.localPosition.x) > 11f) {
			OnFinish();
		}
	}

	protected override void OnActivate () {
		base.OnActivate();
		gameObject.GetComponent<GazeAwareComponent>().enabled = false;
	}
}
