using UnityEngine;

public class TrophyGameObject : MonoBehaviour {

    protected SpineController spineController;

    private void Awake()
    {
        // Reuses an existing SpineController so a second component is never stacked on the same
        // object.
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
    }

    /**
     * Called whenever the GameGUI shows up.
     */
    public void Show()
    {
        gameObject.SetActive(true);

        // start seq of animations
        spineController.ResetSpine();
        // Plays "win" once, then the queued "idle" loops after it finishes.
        spineController.SetAnimation("win", false, false);
        // Delay 0 queues idle to start as soon as the preceding animation ends.
        spineController.AddAnimation("idle", true, 0);
    }

    /**
     * Calledup whenever the GameGUI hides.
     */
    public void Hide()
    {
        // Deactivating also stops any animation still playing.
        gameObject.SetActive(false);
    }
}
