// Stand-in for the Spine runtime (spine-csharp 3.x): skins, skeleton colour and track 0 of the animation state.
// No art is loaded, so animations have no length and keyframe events come from the host (RaiseEvent).
using System;
using System.Collections.Generic;

namespace Spine {
  public class Animation {
    public Animation (string name) { Name = name; }
    public string Name { get; }
  }

  public class TrackEntry {
    public TrackEntry (Animation animation, bool loop) { Animation = animation; Loop = loop; }
    public Animation Animation { get; }
    public bool Loop { get; }
  }

  public class EventData {
    public EventData (string name) { Name = name; }
    public string Name { get; }
  }

  public class Event {
    public Event (string name, float floatValue = 0, int intValue = 0, string stringValue = null) {
      Data = new EventData(name); Float = floatValue; Int = intValue; String = stringValue;
    }
    public EventData Data { get; }
    public int Int { get; }
    public float Float { get; }
    public string String { get; }
  }

  public class Skin {
    public Skin (string name) { Name = name; }
    public string Name { get; }
  }

  /// <summary>Skins of a skeleton, following the skin names of its source (Skin objects are kept per name).</summary>
  public class SkeletonData {
    readonly Func<IList<string>> skinNames;
    readonly List<Skin> skins = new List<Skin>();

    internal SkeletonData (Func<IList<string>> skinNames) { this.skinNames = skinNames; }

    public List<Skin> Skins {
      get {
        IList<string> names = skinNames() ?? new List<string>();
        bool same = names.Count == skins.Count;
        for (int i = 0; same && i < names.Count; i++) same = names[i] == skins[i].Name;
        if (!same) {
          List<Skin> old = new List<Skin>(skins);
          skins.Clear();
          foreach (string name in names) skins.Add(old.Find(s => s.Name == name) ?? new Skin(name));
        }
        return skins;
      }
    }

    public Skin FindSkin (string skinName) { return Skins.Find(s => s.Name == skinName); }
  }

  public class Skeleton {
    readonly Func<SkeletonData> data;

    internal Skeleton (Func<SkeletonData> data) { this.data = data; }

    public SkeletonData Data { get { return data(); } }
    public Skin Skin { get; private set; }
    public float R { get; set; } = 1;
    public float G { get; set; } = 1;
    public float B { get; set; } = 1;
    public float A { get; set; } = 1;

    public void SetSkin (Skin newSkin) { Skin = newSkin; }

    public void SetSkin (string skinName) {
      Skin skin = Data.FindSkin(skinName);
      if (skin == null) throw new ArgumentException("Skin not found: " + skinName, "skinName");
      SetSkin(skin);
    }

    /// <summary>Bones and slots back to the setup pose: without art there is nothing to reset.</summary>
    public void SetToSetupPose () { }
  }

  /// <summary>Track 0 only: the current entry and the entries queued after it.</summary>
  public class AnimationState {
    public delegate void TrackEntryEventDelegate (TrackEntry trackEntry, Event e);

    public event TrackEntryEventDelegate Event;

    TrackEntry current;
    readonly Queue<TrackEntry> queue = new Queue<TrackEntry>();

    public float TimeScale { get; set; } = 1;

    public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
      CheckTrack(trackIndex);
      queue.Clear();
      return current = new TrackEntry(new Animation(animationName), loop);
    }

    public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay) {
      CheckTrack(trackIndex);
      TrackEntry entry = new TrackEntry(new Animation(animationName), loop);
      if (current == null) current = entry; else queue.Enqueue(entry);
      return entry;
    }

    public TrackEntry GetCurrent (int trackIndex) { return trackIndex == 0 ? current : null; }

    public void ClearTracks () { current = null; queue.Clear(); }

    public override string ToString () { return current == null ? "<none>" : current.Animation.Name; }

    /// <summary>Host side: raises an event on the current entry, as a keyframe of its animation would.</summary>
    public void RaiseEvent (string name, float floatValue = 0, int intValue = 0, string stringValue = null) {
      Event?.Invoke(current, new Event(name, floatValue, intValue, stringValue));
    }

    static void CheckTrack (int trackIndex) {
      if (trackIndex != 0) throw new NotSupportedException("Only track 0 is stood in for.");
    }
  }
}
