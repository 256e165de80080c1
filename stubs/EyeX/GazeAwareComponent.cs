// Stand-in for the Tobii EyeX SDK's GazeAwareComponent: no tracker here, the host sets whether the gaze is on the object.
using UnityEngine;

public class GazeAwareComponent : MonoBehaviour {
  bool hasGaze;

  /// <summary>Whether the gaze is on the object; a disabled component reports none, as it takes no gaze.</summary>
  public bool HasGaze {
    get { return enabled && hasGaze; }
    set { hasGaze = value; }
  }
}
