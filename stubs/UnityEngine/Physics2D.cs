// Stand-in for the Unity engine (UnityEngine): 2D colliders as boxes (no physics simulation, no trigger detection).
namespace UnityEngine {
  public class Collider2D : Behaviour {
    [SerializeField] Vector2 m_Offset;

    public Vector2 offset { get => m_Offset; set => m_Offset = value; }

    internal virtual Vector2 Size => Vector2.zero;

    /// <summary>Centre = transform.position + offset; size = the box size.</summary>
    public Bounds bounds => new Bounds(transform.position + (Vector3)m_Offset, Size);

    /// <summary>Whether the world point lies inside the bounds (x/y only), when enabled and active.</summary>
    public bool OverlapPoint(Vector2 point) {
      if (!enabled || !gameObject.activeInHierarchy) return false;
      var b = bounds;
      Vector3 lo = b.min, hi = b.max;
      return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y;
    }
  }

  public class BoxCollider2D : Collider2D {
    [SerializeField] Vector2 m_Size = Vector2.one;

    public Vector2 size { get => m_Size; set => m_Size = value; }
    internal override Vector2 Size => m_Size;
  }
}
