/*
 * The container that cleaning items are dropped into: TurnOn and TurnOff switch its focus
 * highlight, TurnOff also resets the Spine animation, and any 2D trigger entry plays the gain
 * animation, a sound and particles.
 */
using UnityEngine;

public class CleaningContainerGameObject : MonoBehaviour
{
    public Focusable focusable;
    public string itemInContainerSound;
    public ParticleSystem particles;

    protected SpineController spineController;

    private void Awake()
    {
        // Reuses an existing SpineController and adds one only when missing.
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
    }

    public void TurnOff()
    {
        spineController.ResetSpine();
        focusable.RequireBlurColor(false);
    }

    public void TurnOn()
    {
        focusable.RequireFocusColor(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // play fx
        spineController.SetAnimation("gain", false, false);

        // play item in container sound
        SoundController.GetInstance().PlayGameObjectSound(gameObject, itemInContainerSound);

        particles.Play();
    }
}
