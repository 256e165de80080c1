using System;
using UnityEngine;

/// <summary>
/// One difficulty level of a game: a component on the difficulty controller's object. Games add
/// their own settings in subclasses.
/// </summary>
public class GameDifficultyDesc : MonoBehaviour {

  public enum DifficultyLevel {
    SuperEasy,
    Easy,
    Medium,
    Hard,
    SuperHard
  }

  /// <summary>
  /// A float range; each explicit cast draws a new random value within it.
  /// </summary>
  [Serializable]
  public class FloatRange {
    public float min;
    public float max;

    public FloatRange (float min, float max) {
      this.min = min;
      this.max = max;
    }

    public static explicit operator float (FloatRange range) {
      return UnityEngine.Random.Range(range.min, range.max);
    }
  }

  /// <summary>
  /// An int range, max included; each explicit cast draws a new random value within it.
  /// </summary>
  [Serializable]
  public class IntRange {
    public int min;
    public int max;

    public IntRange (int min, int max) {
      this.min = min;
      this.max = max;
    }

    public static explicit operator int (IntRange range) {
      return UnityEngine.Random.Range(range.min, range.max + 1);
    }
  }

  [SerializeField]
  protected DifficultyLevel difficultyLevel = DifficultyLevel.Medium;

  [SerializeField]
  protected float defaultGazeActivationTime = 0.5f;

  /// <summary>
  /// The level's name; it is the value stored in preferences and matched by the controller.
  /// </summary>
  public string GetId () {
    return difficultyLevel.ToString();
  }

  /// <summary>
  /// A #Key# marker that the localized text translates.
  /// </summary>
  public string GetDisplayName () {
    return "#" + GetId() + "#";
  }

  /// <summary>
  /// Seconds of gaze before a game object activates.
  /// </summary>
  public virtual float GetGazeActivationTime () {
    return defaultGazeActivationTime;
  }
}
