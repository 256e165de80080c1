/*
 * A lemur that waits hidden, pops up on request and hides again after the difficulty's hide delay
 * unless activated first. Input and collider are on only between PopUp and Hide; activating it
 * hides it at once, cancels the pending timed hide and plays particles with a sound.
 */
using UnityEngine;

public class LemurGameObject : AbstractGameObject {

	[SerializeField]
	protected ParticleSystem particles;

	private SpineController spineController;

	[SerializeField]
	protected string hiddenAnimation = "wait";

	[SerializeField]
	protected string popUpAnimation = "popup";

	[SerializeField]
	protected string hideAnimation = "hide";

    [SerializeField]
    protected string particlesSound = "sfxMagic";

	protected override void Awake () {
		base.Awake ();
		spineController = gameObject.GetComponent<SpineController>();
		if (spineController == null)
			spineController = gameObject.AddComponent<SpineController>();
		// Setup runs again whenever the spine controller raises its reset event.
		spineController.onResetEvent.AddListener(Setup);
	}

	protected override void Setup () {
		base.Setup();
		inputController.Disable();
		spineController.SetRandomSkin();
		spineController.SetAnimation(hiddenAnimation, false, false);
		collider2D.enabled = false;
	}

	public void PopUp () {
		inputController.Enable();
		spineController.SetAnimation(popUpAnimation, false, false);
		collider2D.enabled = true;
		Invoke("Hide", LemursGameController.GetInstance().GetDifficulty().GetHideDelay());
	}

	private void Hide () {
		inputController.Disable();
		spineController.SetAnimation(hideAnimation, false, false);
		if (focusable != null) {
			focusable.RequireBlurColor(false);
		}
		collider2D.enabled = false;
		PlaySound("sfxWhoosh");
	}

	protected override void OnActivate () {
		base.OnActivate();
		Hide();
		// Without cancelling, the Hide scheduled in PopUp would run a second time.
		CancelInvoke("Hide");
		particles.Play();
		SoundController.GetInstance().PlayGameObjectSound(particles.gameObject, particlesSound);
	}

	public bool IsShown () {
		// A lemur playing its hide animation still counts as shown; only the hidden animation or
		// none counts as not shown.
		return spineController.GetAnimation() != hiddenAnimation && spineController.GetAnimation() != string.Empty;
	}
}
