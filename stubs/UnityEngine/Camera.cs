// Stand-in for the Unity engine (UnityEngine): Camera as an orthographic camera of size 5 on a 1920x1080 screen.
namespace UnityEngine {
  public class Camera : Behaviour {
    const float Width = 1920, Height = 1080, PixelsPerUnit = 108;

    [SerializeField] Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

    /// <summary>The Camera of the first active object tagged "MainCamera" (null if none).</summary>
    public static Camera main {
      get {
        foreach (var go in EngineHost.objects)
          if (go.tag == "MainCamera" && go.activeInHierarchy) {
            var c = go.GetComponent<Camera>();
            if (c != null) return c;
          }
        return null;
      }
    }

    public Color backgroundColor { get => m_BackgroundColor; set => m_BackgroundColor = value; }

    /// <summary>(pos.x + (p.x - 960) / 108, pos.y + (p.y - 540) / 108, p.z).</summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) {
      var c = transform.position;
      return new Vector3(c.x + (position.x - Width / 2) / PixelsPerUnit, c.y + (position.y - Height / 2) / PixelsPerUnit, position.z);
    }

    /// <summary>The inverse of ScreenToWorldPoint.</summary>
    public Vector3 WorldToScreenPoint(Vector3 position) {
      var c = transform.position;
      return new Vector3((position.x - c.x) * PixelsPerUnit + Width / 2, (position.y - c.y) * PixelsPerUnit + Height / 2, position.z);
    }
  }
}
