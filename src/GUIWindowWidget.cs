using UnityEngine;

using System.Collections.Generic;

using UnityEngine.UI;

/**
 * GUIWindowWidget.
 */
public class GUIWindowWidget : GUIWidget
{
    // Custom event
    public GUIEvent OnConfirm = new GUIEvent();
    /// <summary>
    /// Raised after OnCanceled, and before the window hides when autoHide is set.
    /// </summary>
    public GUIEvent OnCancel = new GUIEvent();

    // The widgets this window is observing
    [SerializeField] private List<GUIWidget> observedWidgets = new List<GUIWidget>();

	// Automatically hide window when option is selected
	public bool autoHide = true;
	
	/**
     * Dependent widgets.
     */
    public GUIButtonWidget confirmButton;
    /// <summary>
    /// Either button may be left unassigned; Awake only wires the ones that are set.
    /// </summary>
    public GUIButtonWidget cancelButton;

    /**
     * On awake.
     */
     protected virtual void Awake ()
     {
     	// Change listeners
     	if (confirmButton != null)
     		confirmButton.OnChange.AddListener (new UnityEngine.Events.UnityAction (Confirm));
     	if (cancelButton != null)
     		cancelButton.OnChange.AddListener (new UnityEngine.Events.UnityAction (Cancel));
     	
     	// Observed widgets
     	foreach (GUIWidget widget in this.observedWidgets)
     		AddObservedWidget (widget);
     }

    // Add observed widget
    public void AddObservedWidget (GUIWidget widget)
    {
    	// Each call adds another listener, so adding the same widget twice makes its changes
    	// propagate twice.
    	widget.OnChange.AddListener (new UnityEngine.Events.UnityAction (OnObservedWidgetChange));
    }

    /**
     * On confirm.
     */
     protected void Confirm ()
     {
     	// Callback
     	OnConfirmed();

     	// Raise event
     	OnConfirm.Invoke ();
     	
     	// Hide if set to autohide
     	if (autoHide)
     		this.Hide ();
     }
    
    /**
     * On cancel.
     */
     protected void Cancel ()
     {
     	// Callback
     	OnCanceled();

     	// Raise event
     	OnCancel.Invoke ();
     	
     	// Hide if set to autohide
     	if (autoHide)
     		this.Hide ();
     }
    
    // Confirm callback
    protected virtual void OnConfirmed()
    {}

    // Cancel callback
    protected virtual void OnCanceled()
    {}

    // On change observed widget callback
    protected virtual void OnObservedWidgetChange()
    {
    	// Propagate change
    	OnChange.Invoke();
    }
}
