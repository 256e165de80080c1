/*
 * One point of a star path: inert until made interactive, it plays particles and a sound when
 * activated and then fades out.
 */
using UnityEngine;

public class StarPointGameObject : SpineGameObject {

	public string interactiveSkin = "star2";

	public string nonInteractiveSkin = "star1";

	public ParticleSystem particles;

	protected string pointSound = "sfxPointTwoNote";

	protected override void Setup () {
		base.Setup ();
		spineController.SetSkin(nonInteractiveSkin);
		inputController.Disable();
		collider2D.enabled = false;
		spineController.SetAlpha(1);
	}

	public void SetAsInteractive () {
		spineController.SetSkin(interactiveSkin);
		inputController.ResetAndEnable();
		collider2D.enabled = true;
	}

	protected override void OnActivate () {
		base.OnActivate();
		particles.Play();
		PlaySound(pointSound);
	}

	protected override void Update () {
		base.Update ();
		if (state == GameObjectState.Activated) {
			// Alpha drops 7.5 per second, so from 1 to 0 in about 0.13 s.
			spineController.SetAlpha(spineController.GetAlpha() - (3*2.5f)*Time.deltaTime);
		}
	}
}
