// Stand-in for the Unity engine (UnityEngine): attributes (serialization, inspector, RequireComponent, start-up methods).
using System;

namespace UnityEngine {
  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class HideInInspector : Attribute { }

  /// <summary>AddComponent adds the required component first when the object has none.</summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public sealed class RequireComponent : Attribute {
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
  }

  /// <summary>The engine calls such static methods at start-up (here: the host).</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class RangeAttribute : Attribute {
    public readonly float min, max;
    public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
  }
}
