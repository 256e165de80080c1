using UnityEngine;

/// <summary>
/// One stage of a staged game; only the shown stage is active.
/// </summary>
public class GameStage : MonoBehaviour {

  /// <summary>
  /// Activates the stage's object, which sets up its game objects through their OnEnable.
  /// </summary>
  public virtual void Show () {
    gameObject.SetActive(true);
  }

  public virtual void Hide () {
    gameObject.SetActive(false);
  }
}
