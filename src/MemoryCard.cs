/*
 * A memory card whose flip is animated by squeezing its horizontal scale. flipProgress moves
 * toward flipTarget at 5 units per second within -1 to 1; its sign picks the face-down or face-up
 * sprite, and it multiplies the x scale. Turning face up notifies the controller, which later
 * turns the card back or makes it disappear.
 */
using UnityEngine;

public class MemoryCard : AbstractGameObject {
	
	[HideInInspector]
	public float scale;

	public Sprite faceUpSprite;
	
	public Sprite faceDownSprite;
	
	private SpriteRenderer spriteRenderer;
	
	public string flipSound = "sfxWhoosh";

	private float flipProgress = -1f;
	
	private float flipTarget = -1f;
	
	protected override void Awake () {
		base.Awake();
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	protected override void Setup () {
		base.Setup ();
		// Starts fully face down; the sprite is set on the next Update.
		flipProgress = flipTarget = -1f;
		spriteRenderer.sprite = null;
	}
	
	protected override void Update () {
		base.Update ();
		if (flipProgress < flipTarget) {
			flipProgress += 5*Time.deltaTime;
		}
		else if (flipProgress > flipTarget) {
			flipProgress -= 5*Time.deltaTime;
		}
		
		flipProgress = Mathf.Clamp(flipProgress, -1f, 1f);
		
		// At exactly 0 the sprite is left unchanged.
		if (flipProgress < 0) {
			spriteRenderer.sprite = faceDownSprite;
		}
		
		if (flipProgress > 0) {
			spriteRenderer.sprite = faceUpSprite;
		}
		
		// A full flip from -1 to 1 takes 0.4 s, narrowing to zero width midway.
		gameObject.transform.localScale = new Vector3(scale*flipProgress, scale, scale);
	}

	protected override void OnActivate () {
		base.OnActivate ();
		FaceUp();
	}
	
	public void FaceUp () {
		flipTarget = 1f;
		PlaySound(flipSound);
		MemoryGameController.GetInstance().OnCardFaceUp(this);
	}

	public void FaceDown () {
		flipTarget = -1f;
		inputController.ResetAndEnable();
		focusable.RequireBlurColor(true);
	}
	
	public void Dissapear () {
		flipTarget = 0f;
		// Shrinking from 1 to 0 takes 0.2 s, before the 0.25 s finish.
		Invoke("OnFinish", 0.25f);
	}

	public void TurnOff () {
		inputController.Disable();
		collider2D.enabled = false;
	}
	
	public void TurnOn () {
		inputController.Enable();
		collider2D.enabled = true;
	}
	
	public static bool Match (MemoryCard cardA, MemoryCard cardB) {
		// Cards match when they hold the same face-up sprite reference.
		return (cardA.faceUpSprite == cardB.faceUpSprite);
	}
}
