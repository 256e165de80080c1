// Stand-in for the Unity engine (UnityEngine): maths (Vector2/3, Quaternion, Mathf, Random, Color, ColorUtility, Bounds, Rect).
using System;
using System.Globalization;

namespace UnityEngine {
  [Serializable]
  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 one => new Vector2(1, 1);
    public static Vector2 right => new Vector2(1, 0);

    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public Vector2 normalized { get { var v = this; v.Normalize(); return v; } }

    public void Normalize() {
      float m = magnitude;
      if (m > 1e-5f) { x /= m; y /= m; } else { x = 0; y = 0; }
    }

    /// <summary>Unsigned angle in degrees (0..180).</summary>
    public static float Angle(Vector2 from, Vector2 to) {
      float d = from.magnitude * to.magnitude;
      if (d < 1e-15f) return 0;
      return (float)Math.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / d, -1f, 1f)) * Mathf.Rad2Deg;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
  }

  [Serializable]
  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0) { }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

    public static Vector3 Cross(Vector3 a, Vector3 b) =>
      new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
      var d = target - current;
      float m = d.magnitude;
      return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    /// <summary>Approximate, as in Unity (difference below 1e-5).</summary>
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
  }

  [Serializable]
  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    /// <summary>Rotation about z, then x, then y (Unity's order), in degrees.</summary>
    public static Quaternion Euler(float x, float y, float z) =>
      AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      var n = axis.normalized;
      double h = angle * Math.PI / 360, s = Math.Sin(h);
      return new Quaternion((float)(n.x * s), (float)(n.y * s), (float)(n.z * s), (float)Math.Cos(h));
    }

    /// <summary>Euler angles in degrees, each in [0, 360).</summary>
    public Vector3 eulerAngles {
      get {
        double sx = Math.Clamp(2.0 * (w * x - y * z), -1, 1), ax, ay, az;
        ax = Math.Asin(sx);
        if (Math.Abs(sx) < 0.9999995) {
          ay = Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y));
          az = Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z));
        } else {
          ay = Math.Atan2(-2.0 * (x * z - w * y), 1 - 2.0 * (y * y + z * z));
          az = 0;
        }
        return new Vector3(Deg(ax), Deg(ay), Deg(az));
      }
    }

    static float Deg(double rad) {
      var d = (float)(rad * 180 / Math.PI) % 360f;
      return d < 0 ? d + 360f : d;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      var u = new Vector3(q.x, q.y, q.z);
      var t = Vector3.Cross(u, v) * 2;
      return v + t * q.w + Vector3.Cross(u, t);
    }
  }

  public static class Mathf {
    public const float PI = (float)Math.PI;
    public const float Rad2Deg = 180f / PI;

    public static float Abs(float f) => Math.Abs(f);
    public static int Abs(int value) => Math.Abs(value);
    public static float Sign(float f) => f >= 0 ? 1f : -1f;
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float MoveTowards(float current, float target, float maxDelta) =>
      Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
  }

  public static class Random {
    static readonly System.Random rng = new System.Random();

    /// <summary>In [0, 1], both ends included.</summary>
    public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
    /// <summary>In [min, max], both ends included.</summary>
    public static float Range(float min, float max) => min + (max - min) * value;
    /// <summary>In [min, max), max excluded.</summary>
    public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
  }

  [Serializable]
  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color white => new Color(1, 1, 1, 1);
    public static Color red => new Color(1, 0, 0, 1);
    public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);

    public static Color Lerp(Color x, Color y, float t) {
      t = Mathf.Clamp01(t);
      return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }

    /// <summary>Approximate, as in Unity.</summary>
    public static bool operator ==(Color x, Color y) {
      float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
      return dr * dr + dg * dg + db * db + da * da < 1e-10f;
    }
    public static bool operator !=(Color x, Color y) => !(x == y);

    public override bool Equals(object other) => other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
  }

  public static class ColorUtility {
    /// <summary>"#RRGGBB" or "#RRGGBBAA"; on failure the colour is transparent black.</summary>
    public static bool TryParseHtmlString(string htmlString, out Color color) {
      color = new Color();
      // Only the two long hex forms pass in this stub, unlike Unity, which also accepts the short
      // #RGB and #RGBA forms and colour names such as red.
      if (htmlString == null || htmlString.Length != 7 && htmlString.Length != 9 || htmlString[0] != '#'
          || !uint.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
        return false;
      if (htmlString.Length == 7) v = v << 8 | 0xFF;
      color = new Color((v >> 24) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
      return true;
    }
  }

  [Serializable]
  public struct Bounds {
    Vector3 m_Center, m_Extents;

    public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

    public Vector3 center { get => m_Center; set => m_Center = value; }
    public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
    public Vector3 min => m_Center - m_Extents;
    public Vector3 max => m_Center + m_Extents;

    public bool Intersects(Bounds bounds) {
      Vector3 lo = min, hi = max, blo = bounds.min, bhi = bounds.max;
      return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
    }

    public static bool operator ==(Bounds lhs, Bounds rhs) => lhs.m_Center == rhs.m_Center && lhs.m_Extents == rhs.m_Extents;
    public static bool operator !=(Bounds lhs, Bounds rhs) => !(lhs == rhs);
    public override bool Equals(object other) => other is Bounds b && m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents);
    public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);
  }

  [Serializable]
  public struct Rect {
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

    public float x { get; set; }
    public float y { get; set; }
    public float width { get; set; }
    public float height { get; set; }
  }
}
