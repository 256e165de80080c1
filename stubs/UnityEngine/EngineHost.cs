// Stand-in for the Unity engine (UnityEngine): the host side (frame loop, scene reset, recorded requests, input) and message dispatch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  /// <summary>What the engine and the device do around the game: frames, scene changes, input.</summary>
  public static class EngineHost {
    internal sealed class Invocation {
      public readonly MonoBehaviour target;
      public readonly string method;
      public readonly double due;
      public readonly int frame = EngineHost.frame;
      public Invocation(MonoBehaviour target, string method, double due) { this.target = target; this.method = method; this.due = due; }
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> components = new List<Component>();
    internal static readonly List<Invocation> invokes = new List<Invocation>();
    internal static readonly List<Object> pendingDestroys = new List<Object>();
    internal static bool inStep;
    internal static int frame;
    internal static double time;
    internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
    internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> methods = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

    /// <summary>The last scene SceneManager.LoadScene asked for (null if none).</summary>
    public static string RequestedScene { get; internal set; }
    /// <summary>The last URL given to Application.OpenURL.</summary>
    public static string OpenedURL { get; internal set; }
    public static bool QuitCalled { get; internal set; }
    /// <summary>What Input.mousePosition returns (screen pixels).</summary>
    public static Vector3 MousePosition { get; set; }

    /// <summary>Presses or releases a key. A press shows in Input.GetKeyDown until the end of the next Step.</summary>
    public static void SetKey(KeyCode key, bool pressed) {
      if (!pressed) keysHeld.Remove(key);
      else if (keysHeld.Add(key)) keysDown.Add(key);
    }

    /// <summary>The program's start: calls every [RuntimeInitializeOnLoadMethod] method of the game's assembly.</summary>
    public static void RunRuntimeInitializeMethods(Assembly game) {
      foreach (var method in game.GetTypes()
          .SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
          .Where(method => method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
        method.Invoke(null, null);
    }

    /// <summary>One frame: pending Starts, Updates, due Invokes, LateUpdates, deferred destroys.</summary>
    public static void Step(float deltaTime) {
      Time.deltaTime = deltaTime;
      time += deltaTime;
      frame++;
      inStep = true;
      try {
        var all = components.ToArray();
        foreach (var c in all)
          if (c.live && !c.started) { c.started = true; Call(c, "Start", 0, null); }
        foreach (var c in all)
          if (c.live && c.started) Call(c, "Update", 0, null);
        var due = invokes.Where(i => i.frame < frame && time + 1e-5 >= i.due).OrderBy(i => i.due).ToList();
        foreach (var i in due)
          if (invokes.Remove(i) && !Call(i.target, i.method, 0, null))
            Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
        foreach (var c in all)
          if (c.live && c.started) Call(c, "LateUpdate", 0, null);
      } finally {
        inStep = false;
        keysDown.Clear();
      }
      while (pendingDestroys.Count > 0) {
        var o = pendingDestroys[0];
        pendingDestroys.RemoveAt(0);
        Object.DestroyNow(o);
      }
    }

    /// <summary>A scene change: destroys every object, resets time, recorded requests and input.</summary>
    public static void Clear() {
      inStep = false;
      pendingDestroys.Clear();
      foreach (var go in objects.ToArray()) Object.DestroyNow(go);
      objects.Clear();
      components.Clear();
      invokes.Clear();
      time = 0;
      Time.deltaTime = 0;
      RequestedScene = OpenedURL = null;
      QuitCalled = false;
      MousePosition = Vector3.zero;
      keysHeld.Clear();
      keysDown.Clear();
    }

    /// <summary>Calls the named instance method (any access, base types too) with 0 or 1 argument; false if none.</summary>
    internal static bool Call(object target, string name, int argc, object arg) {
      var m = methods.GetOrAdd((target.GetType(), name, argc), k => Find(k.Item1, k.Item2, k.Item3));
      if (m == null) return false;
      if (argc == 1 && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return false;
      m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argc == 0 ? null : new[] { arg }, null);
      return true;
    }

    static MethodInfo Find(Type type, string name, int argc) {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (var t = type; t != null && t != typeof(object); t = t.BaseType)
        foreach (var m in t.GetMethods(flags))
          if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) return m;
      return null;
    }
  }
}
