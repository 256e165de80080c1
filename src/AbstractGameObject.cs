using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the game objects: set up on every enable, activated by kept focus, finished once per
/// setup. Activation and finishing are reported to the game controller.
/// </summary>
public class AbstractGameObject : MonoBehaviour {

  public enum GameObjectState {
    Ready,
    Activable,
    Activated,
    Finished
  }

  public UnityEvent onActivated = new UnityEvent();
  public UnityEvent onFinished = new UnityEvent();

  protected GameObjectState state;
  protected ObjectInputController inputController;
  /// <summary>
  /// May be null: not every object has one.
  /// </summary>
  protected Focusable focusable;
  protected new Collider2D collider2D;

  /// <summary>
  /// The tag at Awake, restored by Setup after a finish tagged the object "Finish".
  /// </summary>
  private string setupTag;
  /// <summary>
  /// The scale at Awake, restored by Setup: objects reused from a pool come back at their own scale.
  /// </summary>
  private Vector3 setupScale;

  protected virtual void Awake () {
    inputController = gameObject.GetComponent<ObjectInputController>();
    if (inputController == null)
      inputController = gameObject.AddComponent<ObjectInputController>();
    focusable = gameObject.GetComponent<Focusable>();
    collider2D = gameObject.GetComponent<Collider2D>();
    setupTag = gameObject.tag;
    setupScale = gameObject.transform.localScale;
  }

  private void OnEnable () {
    Setup();
  }

  /// <summary>
  /// Runs on every enable: the object is Ready, untagged from a previous finish, back at its own
  /// scale and its input re-armed with the difficulty's gaze time.
  /// </summary>
  protected virtual void Setup () {
    state = GameObjectState.Ready;
    gameObject.tag = setupTag;
    gameObject.transform.localScale = setupScale;
    inputController.SetFocusTime(GameDifficultyController.GetInstance().GetDifficulty().GetGazeActivationTime());
    inputController.ResetAndEnable();
  }

  protected virtual void Update () {
  }

  protected virtual void OnFocus () {
  }

  protected virtual void OnBlur () {
  }

  /// <summary>
  /// Focus kept for the dwell time activates the object.
  /// </summary>
  private void OnFocusKept () {
    OnActivate();
  }

  /// <summary>
  /// Acts only from Ready or Activable, so repeated calls are ignored.
  /// </summary>
  protected virtual void OnActivate () {
    if (state != GameObjectState.Ready && state != GameObjectState.Activable) {
      return;
    }
    state = GameObjectState.Activated;
    onActivated.Invoke();
    GameController.GetInstance().OnObjectActivated(gameObject);
  }

  /// <summary>
  /// Acts once per setup: later calls (some objects call it every frame) are ignored.
  /// </summary>
  protected virtual void OnFinish () {
    if (state == GameObjectState.Finished) {
      return;
    }
    state = GameObjectState.Finished;
    gameObject.tag = "Finish";
    onFinished.Invoke();
    GameController.GetInstance().OnObjectFinished(gameObject);
  }

  public GameObjectState GetState () {
    return state;
  }

  public ObjectInputController GetInputController () {
    return inputController;
  }

  protected void PlaySound (string soundName, bool loop = false) {
    SoundController.GetInstance().PlayGameObjectSound(gameObject, soundName, loop);
  }

  protected void StopSound () {
    SoundController.GetInstance().StopGameObjectSound(gameObject);
  }
}
