// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
  public delegate void UnityAction();
  public delegate void UnityAction<T0>(T0 arg0);

  [Serializable]
  public abstract class UnityEventBase {
    internal readonly List<Delegate> calls = new List<Delegate>();

    public void RemoveAllListeners() => calls.Clear();
  }

  [Serializable]
  public class UnityEvent : UnityEventBase {
    public UnityEvent() { }

    public void AddListener(UnityAction call) => calls.Add(call);
    public void RemoveListener(UnityAction call) => calls.RemoveAll(d => d.Equals(call));

    /// <summary>Calls the listeners registered when the call starts.</summary>
    public void Invoke() {
      foreach (UnityAction call in calls.ToArray()) call();
    }
  }

  [Serializable]
  public class UnityEvent<T0> : UnityEventBase {
    public UnityEvent() { }

    public void AddListener(UnityAction<T0> call) => calls.Add(call);
    public void RemoveListener(UnityAction<T0> call) => calls.RemoveAll(d => d.Equals(call));

    public void Invoke(T0 arg0) {
      foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
    }
  }
}
