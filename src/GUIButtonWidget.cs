/*
 * A button that reacts to focus, blur and kept-focus messages by switching Spine animations;
 * keeping focus activates it. Activation fires OnChange, plays the sound and resets input, and a
 * repeatable button is sent Focus again. Enabling and disabling switch input on or off and set the
 * default or disabled tint.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectInputController))]
public class GUIButtonWidget : GUIWidget
{
    public string sound = "sfxGUI";
    public string idleAnimation = "wait";
    public string focusAnimation = "count";

    public Color defaultColor = new Color(1f, 1f, 1f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public bool repeatable = false;

    protected ObjectInputController inputController;
    protected SpineController spineController;

    protected virtual void Awake()
    {
        inputController = gameObject.GetComponent<ObjectInputController>();
        spineController = gameObject.GetComponent<SpineController>();
        // An existing SpineController is reused, and one is added only when absent.
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
    }

    protected virtual void OnEnable()
    {
        inputController.ResetAndEnable();
        spineController.ResetSpine();
        spineController.SetAnimation(idleAnimation, false, false);
        spineController.SetColor(defaultColor);
    }
    protected virtual void OnDisable()
    {
        inputController.Disable();
        spineController.SetAnimation(idleAnimation, false, false);
        spineController.SetColor(disabledColor);
    }
    protected void OnFocus()
    {
        spineController.SetAnimation(focusAnimation, false, false);
    }
    protected void OnBlur()
    {
        spineController.SetAnimation(idleAnimation, true, false);
    }
    private void OnFocusKept()
    {
        spineController.SetAnimation(idleAnimation, true, false);
        OnActivate();
    }

    private void OnActivate()
    {
        // A disabled button ignores activation, which also covers delayed calls from
        // GUIButtonAutoActivate.
        if (!enabled)
            return;

        OnChange.Invoke();

        // An empty sound name means the button is silent.
        if (sound != string.Empty)
        {
            SoundController.GetInstance().PlayGameObjectSound(gameObject, sound, false);
        }
        inputController.Reset(!repeatable);
        if (repeatable)
        {
            inputController.SendMessage("Focus");
        }
    }
}
