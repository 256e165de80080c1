using UnityEngine;

/// <summary>
/// Base of every GUI widget. OnChange exists from construction, so other widgets can add listeners
/// in any Awake.
/// </summary>
public class GUIWidget : MonoBehaviour
{
    public GUIEvent OnChange = new GUIEvent();

    /// <summary>
    /// Activates the widget's object, which runs the OnEnable code of its components.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
