/*
 * A flower that reacts only to the butterfly: on contact it plays particles, a sound and its
 * disappear animation, then deactivates after 0.75 s; re-enabling it resets the wait animation.
 */
using UnityEngine;

public class FlowerGameObject : MonoBehaviour {

    public ParticleSystem particleEffect;

    protected SpineController spineController;

    private void Awake()
    {
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
    }

    private void OnEnable()
    {
        // Runs on every enable, so the stage's off-then-on toggle returns a hidden flower to its
        // wait animation.
        spineController.SetAnimation("wait", false, false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // only dispatch for the avatar
        if (other.gameObject != ButterflyGameController.GetInstance().GetButterfly().gameObject)
            return;

        // Play particle effect
        particleEffect.Play();

        // Play sound
        SoundController.GetInstance().PlayGameObjectSound(gameObject, "sfxPointThreeNote");

        spineController.SetAnimation("dissapear", false, false);

        // Hide
        Invoke("Hide", 0.75f);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

}
