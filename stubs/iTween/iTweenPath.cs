// Stand-in for the iTween Visual Path Editor's iTweenPath: the nodes of a path, as a path follower reads them.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
  public List<Vector3> nodes = new List<Vector3>();
}
