/*
 * A two-state button drawn with Spine animations. Focus plays the animation for the state it would
 * switch to, and blur returns to the current state's animation. Keeping focus activates it: the
 * sound plays, the state flips through SetIsOn, and input is reset. SetIsOn is the one place state
 * changes, firing OnChange and updating the animation.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectInputController))]
public class GUIToggleWidget : GUIWidget
{
    public string sound = "sfxGUI";
    public bool isOn;
    public string value;
    public string offAnimation = "wait";
    public string onAnimation = "activeOn";
    public string togglingOnAnimation = "count3";
    public string togglingOffAnimation = "count3";

    protected ObjectInputController inputController;
    protected SpineController spineController;

    protected virtual void Awake()
    {
        // The SpineController is added before it is looked up, so the GetComponent below finds it.
        gameObject.AddComponent<SpineController>();
        inputController = gameObject.GetComponent<ObjectInputController>();
        spineController = gameObject.GetComponent<SpineController>();
    }

    private void Start()
    {
        spineController.SetAnimation(GetStateAnimation(), false, false);
    }

    protected virtual void OnEnable()
    {
        inputController.ResetAndEnable();
        spineController.ResetSpine();
    }
    protected virtual void OnDisable()
    {
        inputController.Disable();
    }

    protected void OnFocus()
    {
        spineController.SetAnimation(GetTogglingAnimation(), false, false);
    }
    protected void OnBlur()
    {
        spineController.SetAnimation(GetStateAnimation(), true, false);
    }
    private void OnFocusKept()
    {
        OnActivate();
    }

    private void OnActivate()
    {
        // A disabled toggle, such as the selected member of a GUIToggleGroupWidget, ignores
        // activation.
        if (!enabled)
            return;
        
        if (sound != string.Empty)
        {
            SoundController.GetInstance().PlayGameObjectSound(gameObject, sound, false);
        }
        
        // Toggle
        SetIsOn(!isOn);

        inputController.Reset(true);

        
    }

    /// <summary>
    /// Because identical values return early, the group can call this on every toggle without
    /// firing extra events.
    /// </summary>
    public void SetIsOn(bool newIsOn)
    {
        // if there is no change in state, quit
        if (isOn == newIsOn)
            return;

        isOn = newIsOn;
        // OnChange runs before the animation update, so listeners such as a group may change other
        // toggles first.
        OnChange.Invoke();

        spineController.SetAnimation(GetStateAnimation(), false, false);
    }

    protected string GetTogglingAnimation()
    {
        // This names the animation for the state being entered: a toggle that is on uses
        // togglingOffAnimation.
        return isOn ? togglingOffAnimation : togglingOnAnimation;
    }

    protected string GetStateAnimation()
    {
        return isOn ? onAnimation : offAnimation;
    }
}
