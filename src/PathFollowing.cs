using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves the object along a path's nodes, lap after lap, at a speed that moves toward
/// requestedSpeed by acceleration per second. It stands still while disabled or paused.
/// </summary>
public class PathFollowing : MonoBehaviour {

  public float acceleration;
  public float requestedSpeed;
  public bool autoRotate;
  public float angleOffset = 0f;
  public int lapsToGo;

  /// <summary>
  /// Raised at the end of every lap, the last one included, after lapsToGo is counted down.
  /// </summary>
  public UnityEvent onLapCompleted = new UnityEvent();

  /// <summary>
  /// Raised after the last lap's onLapCompleted; the object then stops.
  /// </summary>
  public UnityEvent onPathCompleted = new UnityEvent();

  protected iTweenPath path;
  protected int nextNode;
  protected float currentSpeed;
  protected bool isCompleted;

  public float GetCurrentSpeed () {
    return currentSpeed;
  }

  /// <summary>
  /// Follows the path from its start for the given laps; with toStart the object is put, stopped,
  /// on the first node.
  /// </summary>
  public void SetPath (iTweenPath path, bool toStart, int laps) {
    this.path = path;
    lapsToGo = laps;
    nextNode = 1;
    isCompleted = false;
    if (toStart) {
      transform.position = GetNode(0);
      currentSpeed = 0f;
    }
  }

  private void Update () {
    if (path == null || isCompleted || GameController.GetInstance().IsPaused()) {
      return;
    }

    currentSpeed = Mathf.MoveTowards(currentSpeed, requestedSpeed, acceleration * Time.deltaTime);
    float distance = currentSpeed * Time.deltaTime;
    while (distance > 0f) {
      Vector3 position = transform.position;
      Vector3 node = GetNode(nextNode);
      float toNode = Vector3.Distance(position, node);
      if (autoRotate && toNode > 0f) {
        transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(node.y - position.y, node.x - position.x) * Mathf.Rad2Deg + angleOffset);
      }
      if (distance < toNode) {
        transform.position = Vector3.MoveTowards(position, node, distance);
        return;
      }
      transform.position = node;
      distance -= toNode;
      nextNode++;
      if (nextNode >= path.nodes.Count) {
        CompleteLap();
        return;
      }
    }
  }

  protected void CompleteLap () {
    lapsToGo--;
    onLapCompleted.Invoke();
    if (lapsToGo <= 0) {
      isCompleted = true;
      currentSpeed = 0f;
      onPathCompleted.Invoke();
      return;
    }
    transform.position = GetNode(0);
    nextNode = 1;
  }

  /// <summary>
  /// A node of the path at the object's own depth.
  /// </summary>
  protected Vector3 GetNode (int index) {
    Vector3 node = path.nodes[index];
    return new Vector3(node.x, node.y, transform.position.z);
  }
}
