/*
 * A puzzle piece that glides from its home to a start position, becomes pickable there, follows
 * the cursor while held and returns home once dropped near it. Update picks a target by state and
 * each frame moves a fixed fraction of the remaining distance toward it; reaching home raises
 * onPosition once. The start position comes from SetStartPosition.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent (typeof(BoxCollider2D))]

public class PuzzleGameObject : AbstractGameObject {

	/// <summary>
	/// World position recorded in Awake; the home the piece returns to.
	/// </summary>
	protected Vector3 basePosition;

	protected Vector3 startPosition;

	[HideInInspector]
	public UnityEvent onPosition = new UnityEvent();

	protected bool isCompleted = false;
	
	protected bool wasStartPositionReached = false;

	public string pickUpSound = "sfxPop";

	public string onPositionSound = "sfxPop";

	protected override void Awake () {
		base.Awake();
		basePosition = transform.position;
	}

	protected override void Setup () {
		base.Setup();
		transform.position = basePosition;
		// Input stays off until the piece reaches its start position.
		TurnOff();
		wasStartPositionReached = false;
		isCompleted = false;
		focusable.RequireFocusColor(true);
		focusable.RequireBlurColor(false);
	}

	public void SetStartPosition (Vector2 startPosition) {
		// Keeps the base depth so the glide changes only x and y.
		this.startPosition = new Vector3(startPosition.x, startPosition.y, basePosition.z);
	}

	public Vector2 GetStartPosition () {
		return this.startPosition;
	}

	public Vector2 GetBasePosition () {
		return this.basePosition;
	}

	public void TurnOff () {
		inputController.Disable();
		collider2D.enabled = false;
	}
	
	public void TurnOn () {
		inputController.Enable();
		collider2D.enabled = true;
	}

	protected override void Update () {
		base.Update();

		if (GameController.GetInstance().IsPaused()) {
			return;
		}

		Vector3 target = transform.position;
		// Lerp fraction per frame: 0.1 closes 10% of the gap, so 1 unit becomes 0.9, then 0.81.
		float progress = 0.05f;
		
		if (state == GameObjectState.Ready) {
			target = this.startPosition;
			progress = 0.04f;
		}
		
		if (state == GameObjectState.Activated) {
			target = Camera.main.ScreenToWorldPoint(InputController.GetInstance().GetCursorPosition());
		}
		
		if (state == GameObjectState.Finished) {
			target = basePosition;
			progress = 0.1f;
		}
		
		target.z = basePosition.z;
		transform.position = Vector3.Lerp(transform.position, target, progress);

		// The flag enables input once, not on every frame spent at the start position.
		if (state == GameObjectState.Ready && IsOnStartPosition() && ! wasStartPositionReached) {
			wasStartPositionReached = true;
			TurnOn();
		}
		
		// Within 0.4 of home while held, the piece finishes and then lerps the rest of the way
		// home.
		if (state == GameObjectState.Activated && IsNearBasePosition()) {
			OnFinish();
		}
		
		// The 0.025 threshold is tighter than the 0.4 one, so onPosition fires only once the piece
		// has nearly settled.
		if (state == GameObjectState.Finished && IsOnBasePosition() && ! isCompleted) {
			OnPosition();
		}

		if (state == GameObjectState.Activated) {
			// While held, the depth is set 0.0025 below base, overriding the z set above.
			transform.position = new Vector3(transform.position.x, transform.position.y, basePosition.z-2.5f*0.001f);
		}
	}

	protected override void OnActivate() {
		base.OnActivate();
		PlaySound(pickUpSound);
	}

	protected override void OnFinish () {
		base.OnFinish();
	}
	
	private void OnPosition () {
		// Guards against raising onPosition a second time.
		if (isCompleted) {
			return;
		}
		isCompleted = true;
		onPosition.Invoke();
		PlaySound(onPositionSound);
	}

	protected bool IsNearBasePosition () {
		return Vector3.Distance(transform.position, basePosition) < 0.4f;
	}
	
	protected bool IsOnBasePosition () {
		return Vector3.Distance(transform.position, basePosition) < 0.025f;
	}

	protected bool IsOnStartPosition () {
		return Vector3.Distance(transform.position, startPosition) < 0.25f;
	}
}
