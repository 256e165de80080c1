using UnityEngine;

/// <summary>
/// Difficulty of a never-ending game: how many objects may be out at once and how soon the next
/// one comes.
/// </summary>
public class InfiniteGameDifficultyDesc : GameDifficultyDesc {

  [SerializeField]
  protected int maxObjects = 1;

  [SerializeField]
  protected FloatRange objectCreationDelay = new FloatRange(1, 2.5f);

  public int GetMaxObjects () {
    return maxObjects;
  }

  /// <summary>
  /// The cast draws a new delay from the range on each call.
  /// </summary>
  public float GetObjectCreationDelay () {
    return (float) objectCreationDelay;
  }
}
