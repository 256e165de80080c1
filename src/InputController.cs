using UnityEngine;

/// <summary>
/// Source of the screen-space cursor position: the mouse.
/// </summary>
public class InputController : MonoBehaviour {

  protected static InputController instance;

  private void Awake () {
    instance = this;
  }

  /// <summary>
  /// The live instance; one is created on a new object when none exists.
  /// </summary>
  public static InputController GetInstance () {
    if (!instance) {
      instance = new GameObject("InputController").AddComponent<InputController>();
    }
    return instance;
  }

  public Vector3 GetCursorPosition () {
    return Input.mousePosition;
  }
}
