// Stand-in for the Spine-Unity runtime (Spine.Unity): the skeleton components, without rendering.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity {
  public interface ISkeletonComponent {
    SkeletonDataAsset SkeletonDataAsset { get; }
    Skeleton Skeleton { get; }
  }

  public interface IAnimationStateComponent {
    AnimationState AnimationState { get; }
  }

  /// <summary>The exported skeleton data; the host sets its skin names (the first is the default skin).</summary>
  public class SkeletonDataAsset {
    public List<string> skinNames = new List<string> { "default" };
    readonly SkeletonData data;

    public SkeletonDataAsset (params string[] skinNames) {
      if (skinNames.Length > 0) this.skinNames = new List<string>(skinNames);
      data = new SkeletonData(() => this.skinNames);
    }

    public SkeletonData GetSkeletonData (bool quiet) { return data; }
  }

  /// <summary>
  /// Skeleton and animation state exist from construction (a clone gets fresh ones, as Unity rebuilds them);
  /// the asset is a public field, so a clone shares it.
  /// </summary>
  public class SkeletonAnimation : MonoBehaviour, ISkeletonComponent, IAnimationStateComponent {
    public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();

    public SkeletonAnimation () { Skeleton = new Skeleton(() => skeletonDataAsset.GetSkeletonData(true)); }

    public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
    public Skeleton Skeleton { get; }
    public AnimationState AnimationState { get; } = new AnimationState();
  }

  public class SkeletonGraphic : UnityEngine.UI.Graphic, ISkeletonComponent, IAnimationStateComponent {
    public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();

    public SkeletonGraphic () { Skeleton = new Skeleton(() => skeletonDataAsset.GetSkeletonData(true)); }

    public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
    public Skeleton Skeleton { get; }
    public AnimationState AnimationState { get; } = new AnimationState();
  }
}

namespace Spine.Unity.Modules {
  // A namespace exists in an assembly only through a type: the game only imports this one.
  internal static class Placeholder { }
}
