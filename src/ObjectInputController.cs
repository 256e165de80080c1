using UnityEngine;

/// <summary>
/// Turns the cursor on the object's collider, or the gaze on its GazeAwareComponent, into the
/// messages OnFocus, OnBlur and, once focus has lasted focusTime, OnFocusKept.
/// </summary>
public class ObjectInputController : MonoBehaviour {

  /// <summary>
  /// Seconds of focus before OnFocusKept; game objects take it from the difficulty at setup.
  /// </summary>
  [SerializeField]
  protected float focusTime = 1f;

  protected Collider2D objectCollider;
  protected GazeAwareComponent gazeAware;

  protected bool isEnabled = true;
  protected bool hasFocus;
  protected float focusDuration;
  /// <summary>
  /// OnFocusKept was sent; no other is sent until a Reset or ResetAndEnable.
  /// </summary>
  protected bool isFired;
  /// <summary>
  /// Set by Reset(true): nothing fires until the focus has left once.
  /// </summary>
  protected bool isWaitingForBlur;

  private void Awake () {
    objectCollider = GetComponent<Collider2D>();
    gazeAware = GetComponent<GazeAwareComponent>();
  }

  private void Update () {
    if (!isEnabled) {
      return;
    }

    bool focused = IsFocused();
    if (focused != hasFocus) {
      hasFocus = focused;
      focusDuration = 0f;
      if (!focused) {
        isWaitingForBlur = false;
      }
      SendMessage(focused ? "OnFocus" : "OnBlur");
      return;
    }

    if (hasFocus && !isFired && !isWaitingForBlur) {
      focusDuration += Time.deltaTime;
      if (focusDuration >= focusTime) {
        // Marked before sending, so a Reset made by a receiver is kept.
        isFired = true;
        SendMessage("OnFocusKept");
      }
    }
  }

  protected bool IsFocused () {
    if (gazeAware && gazeAware.enabled && gazeAware.HasGaze) {
      return true;
    }

    if (!objectCollider || !objectCollider.enabled) {
      return false;
    }
    Vector3 point = Camera.main.ScreenToWorldPoint(InputController.GetInstance().GetCursorPosition());
    return objectCollider.OverlapPoint(point);
  }

  public void SetFocusTime (float time) {
    focusTime = time;
  }

  public bool HasFocus () {
    return hasFocus;
  }

  /// <summary>
  /// Received as a message: starts focus as if the gaze had just arrived.
  /// </summary>
  private void Focus () {
    if (!isEnabled) {
      return;
    }
    hasFocus = true;
    focusDuration = 0f;
    SendMessage("OnFocus");
  }

  /// <summary>
  /// Clears the focus progress. With disable, one continuous focus gives one OnFocusKept: a focus
  /// held now must leave before the next. It never enables a disabled controller.
  /// </summary>
  public void Reset (bool disable) {
    focusDuration = 0f;
    isFired = false;
    isWaitingForBlur = disable && hasFocus;
  }

  /// <summary>
  /// Accepts input again without re-arming: a controller that already fired stays fired.
  /// </summary>
  public void Enable () {
    isEnabled = true;
  }

  /// <summary>
  /// Stops focus and activation; the focus is dropped without an OnBlur.
  /// </summary>
  public void Disable () {
    isEnabled = false;
    hasFocus = false;
    focusDuration = 0f;
  }

  /// <summary>
  /// Starts over: no focus, no progress, armed, accepting input from the cursor and the gaze.
  /// </summary>
  public void ResetAndEnable () {
    Reset(false);
    hasFocus = false;
    isEnabled = true;
    if (gazeAware) {
      gazeAware.enabled = true;
    }
  }
}
