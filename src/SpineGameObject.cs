using UnityEngine;

/// <summary>
/// Game object drawn by a Spine skeleton: idles after setup, plays its activate animation when
/// activated, and finishes or sets up again on the animations' "Finish" and "Reset" events.
/// </summary>
public class SpineGameObject : AbstractGameObject {

  [SerializeField]
  protected string idleAnimation = "idle";

  [SerializeField]
  protected string activateAnimation = "activate";

  protected SpineController spineController;

  protected string IdleAnimation {
    get { return idleAnimation; }
  }

  /// <summary>
  /// Read when the object is activated, so a change at setup applies to the next activation.
  /// </summary>
  protected string ActivateAnimation {
    get { return activateAnimation; }
    set { activateAnimation = value; }
  }

  protected override void Awake () {
    base.Awake();
    spineController = gameObject.GetComponent<SpineController>();
    if (spineController == null)
      spineController = gameObject.AddComponent<SpineController>();
    spineController.onFinishEvent.AddListener(OnFinish);
    spineController.onResetEvent.AddListener(Setup);
  }

  /// <summary>
  /// Starts the idle loop and waits to be activated.
  /// </summary>
  protected override void Setup () {
    base.Setup();
    spineController.SetAnimation(IdleAnimation, true);
    state = GameObjectState.Activable;
  }

  protected override void OnActivate () {
    bool acts = state == GameObjectState.Ready || state == GameObjectState.Activable;
    base.OnActivate();
    if (acts) {
      spineController.SetAnimation(ActivateAnimation, false);
    }
  }
}
