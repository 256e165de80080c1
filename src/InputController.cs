using UnityEngine;

/// <summary>
/// Source of the screen-space cursor position: the mouse.
/// </summary>
public class InputController : MonoBehaviour {

  protected static InputController instance;

  private void Awake () {
    instance = this;
  }

  public static InputController GetInstance () {
    return instance;
  }

  public Vector3 GetCursorPosition () {
    return Input.mousePosition;
  }
}
