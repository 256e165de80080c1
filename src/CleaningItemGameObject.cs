using UnityEngine;

/// <summary>
/// Collectible items game object
/// </summary>
public class CleaningItemGameObject : AbstractGameObject
{
    /// <summary>
    /// Name of the sound played when the item is picked up.
    /// </summary>
    public string pickUpSound = "sfxPop";

    /// <summary>
    /// Raised when the faded item is about to be deactivated.
    /// </summary>
    [HideInInspector]
    public UnityEngine.Events.UnityEvent onInContainer = new UnityEngine.Events.UnityEvent();

    // setup
    protected override void Setup()
    {
        // Restores alpha and focus left over from a previous finish.
        base.Setup();

        // make visible
        this.SetAlpha(1);

        // turn on focusable
        this.focusable.enabled = true;
    }

    // turn off
    public void TurnOff()
    {
        // turn off input
        inputController.Disable();

        // turn off collider
        this.collider2D.enabled = false;
    }

    // turn on
    public void TurnOn()
    {
        // turn on input
        inputController.Enable();

        // turn on collider
        this.collider2D.enabled = true;
    }

    // update
    protected override void Update()
    {
        // super
        base.Update();

        // prevent in pause
        if (GameController.GetInstance().IsPaused())
            return;

        // follow the cursor reference
        if (this.state == GameObjectState.Activated)
        {
            // Z is kept so the item stays on its own sprite depth.
            Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(InputController.GetInstance().GetCursorPosition());
            cursorPosition.z = this.gameObject.transform.position.z;
            // Moves 5% of the remaining distance each frame, so speed depends on frame rate.
            this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, cursorPosition, 0.05f);
        }

        // dematerialize
        if (this.state == GameObjectState.Finished)
        {
            // Fades from alpha 1 to 0 in about one second.
            SetAlpha(GetAlpha() - Time.deltaTime);
        }

        // finish
        if (this.state == GameObjectState.Finished && GetAlpha() < 0.01f)
        {
            // Raised once, since deactivating stops further Updates.
            onInContainer.Invoke();

            // Deactivate
            this.gameObject.SetActive(false);
        }
    }

    // Override onActivate
    protected override void OnActivate()
    {
        base.OnActivate();

        // Runs after base activation sets the Activated state.
        PlaySound(pickUpSound);
    }

    // Override on finish
    protected override void OnFinish ()
    {
        // super
        base.OnFinish();

        // turn off focus
        this.focusable.enabled = false;
    }

    // Trigger enter
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.GetComponent<CleaningContainerGameObject>() != null)
        {
            // Any touch with the container finishes the item, activated or not.
            OnFinish();
        }
    }

    private float GetAlpha()
    {
        // Requires a SpriteRenderer on the same object.
        return GetComponent<SpriteRenderer>().color.a;
    }

    private void SetAlpha(float alpha)
    {
        Color c = GetComponent<SpriteRenderer>().color;
        // Colour is a struct, so a new value must be assigned back.
        GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, alpha);
    }
}
