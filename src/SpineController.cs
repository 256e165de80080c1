/*
 * Wraps the Spine skeleton and animation-state components on the same GameObject and exposes
 * control of animation, skin and color. Awake caches the components, resets the pose and
 * subscribes OnSpineEvent to animation events. OnSpineEvent forwards every event through
 * onSpineEvent and acts on a fixed set of event names: it plays or stops sounds through
 * SoundController, changes the animation, and raises the activate, finish and reset UnityEvents.
 * Animation names may contain %difficultyName%, which is replaced by the current difficulty id in
 * lowercase. SetAnimation and AddAnimation work on track 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine.Events;
using Event = Spine.Event;

/// <summary>
/// A UnityEvent subclass with a Spine Event argument, raised for every animation event.
/// </summary>
public class SpineEvent : UnityEvent<Event>
{

}

public class SpineController : MonoBehaviour 
{
	protected ISkeletonComponent skeletonComponent;
	protected IAnimationStateComponent animationStateComponent;
    protected SkeletonGraphic skeletonGraphic;
    public SpineEvent onSpineEvent = new SpineEvent();
    public UnityEvent onActivateEvent = new UnityEvent();
    public UnityEvent onFinishEvent = new UnityEvent();
    public UnityEvent onResetEvent = new UnityEvent();

    public void Awake()
	{
		skeletonComponent = gameObject.GetComponent<ISkeletonComponent>();
		animationStateComponent = gameObject.GetComponent<IAnimationStateComponent>();
        skeletonGraphic = gameObject.GetComponent<SkeletonGraphic>();

        skeletonComponent.Skeleton.SetToSetupPose();
		// Awake needs both Spine components on this object, because it dereferences them without
		// checks.
		animationStateComponent.AnimationState.Event += OnSpineEvent;
    }

    public void ResetSpine()
    {
        if(skeletonComponent != null)
        {
            skeletonComponent.Skeleton.SetToSetupPose();
        }

        if (animationStateComponent != null)
        {
            animationStateComponent.AnimationState.ClearTracks();
        }
    }

    private void OnSpineEvent(TrackEntry trackEntry, Event e)
    {
        onSpineEvent.Invoke(e);

        // The event fields carry the arguments: String is a clip or animation name, an Int of 1
        // means loop, and Float is a delay in seconds.
        if (e.Data.Name == "StopSound")
        {
            SoundController.GetInstance().StopGameObjectSound(gameObject);
        }

        if (e.Data.Name == "PlaySound")
        {
            SoundController.GetInstance().PlayGameObjectSound(gameObject, e.String, e.Int == 1);
        }

        if (e.Data.Name == "SetAnimation")
        {
            SetAnimation(e.String, e.Int == 1);
        }

        if (e.Data.Name == "Activate") 
		{
            OnActivateEvent();
        }

        if (e.Data.Name == "Finish")
        {
            // Invoke delays the UnityEvent by the event's Float seconds and finds the target
            // method by its name string.
            Invoke("OnFinishEvent", e.Float);
        }

        if (e.Data.Name == "Reset")
        {
            Invoke("OnResetEvent", e.Float);
        }
    }

    public void SetAnimation(string animation, bool loop = false, bool forceIfTheSame = false)
    {
        if (animation == string.Empty || skeletonComponent == null || animationStateComponent == null)
        {
            return;
        }

        // For example, walk_%difficultyName% with a difficulty id of Hard becomes walk_hard.
        if (animation.Contains("%difficultyName%"))
        {
            animation = animation.Replace("%difficultyName%", GameDifficultyController.GetInstance().GetDifficulty().GetId().ToLower());
        }

        // Skips restarting when the same animation with the same loop flag is already current,
        // unless forceIfTheSame is set.
        if (!forceIfTheSame && animation.Equals(GetAnimation()) && IsAnimationLooped() == loop)
        {
            return;
        }

        // Replaces whatever is on track 0 immediately.
        animationStateComponent.AnimationState.SetAnimation(0, animation, loop);
    }

    public void AddAnimation(string animation, bool loop = false, float delay = 0)
    {
        if (animation == string.Empty || skeletonComponent == null || animationStateComponent == null)
        {
            return;
        }

        if (animation.Contains("%difficultyName%"))
        {
            animation = animation.Replace("%difficultyName%", GameDifficultyController.GetInstance().GetDifficulty().GetId().ToLower());
        }

        // Queues the animation after the current entry on track 0 with the given delay.
        animationStateComponent.AnimationState.AddAnimation(0, animation, loop, delay);
    }

    public string GetAnimation()
    {
        if (animationStateComponent.AnimationState.ToString() == "<none>")
        {
            return string.Empty;
        }
        return animationStateComponent.AnimationState.GetCurrent(0).Animation.Name;
    }

    public bool IsAnimationLooped()
    {
        if (animationStateComponent.AnimationState.ToString() == "<none>")
        {
            return false;
        }
        return animationStateComponent.AnimationState.GetCurrent(0).Loop;
    }

    public void SetAnimationTimeScale (float timeScale)
    {
        animationStateComponent.AnimationState.TimeScale = timeScale;
    }

    public List<Skin> GetSkins (bool omitDefault = true)
    {
        List<Skin> skins = new List<Skin>(skeletonComponent.SkeletonDataAsset.GetSkeletonData(true).Skins);
        if (omitDefault)
        {
            // Drops the first skin in the list, which is treated as the default skin.
            skins.RemoveAt(0);
        }
        return skins;
    }

    public void SetSkin (Skin skin)
    {
        if(skeletonComponent == null)
        {
            return;
        }

        skeletonComponent.Skeleton.SetSkin(skin);
    }

    public void SetSkin(string skinName)
    {
        if (skinName == string.Empty || skeletonComponent == null)
        {
            return;
        }
        skeletonComponent.Skeleton.SetSkin(skinName);
    }


    public void SetRandomSkin()
    {
        List<Skin> skins = GetSkins(true);

        if (skins.Count > 0)
        {
            // With int bounds, Random.Range excludes the maximum, so the index runs from 0 to
            // Count-1.
            SetSkin(skins[UnityEngine.Random.Range(0, skins.Count)]);
        }
    }

    public void SetColor(Color color)
    {
        SetColor(color.r, color.g, color.b, color.a);
    }

    public void SetColor(float r, float g, float b, float a)
    {
        if (skeletonComponent == null)
        {
            return;
        }

        // SkeletonGraphic has its own color, so that is set as well as the skeleton tint.
        if (skeletonGraphic)
        {
            skeletonGraphic.color = new Color(r, g, b, a);
        }
        skeletonComponent.Skeleton.R = r;
        skeletonComponent.Skeleton.G = g;
        skeletonComponent.Skeleton.B = b;
        skeletonComponent.Skeleton.A = a;
    }

    public void SetAlpha(float alpha)
    {
        if (skeletonComponent == null)
        {
            return;
        }

        // Alpha is clamped, so 1.5 becomes 1.
        skeletonComponent.Skeleton.A = Mathf.Clamp(alpha, 0, 1);
    }

    public float GetAlpha()
    {
        if (skeletonComponent == null)
        {
            // -1 signals that there is no skeleton component.
            return -1;
        }

        return skeletonComponent.Skeleton.A;
    }

    public ISkeletonComponent GetSkeletonComponent()
    {
        return skeletonComponent;
    }

    public IAnimationStateComponent GetAnimationStateComponent()
    {
        return animationStateComponent;
    }

    private void OnActivateEvent()
    {
        onActivateEvent.Invoke();
    }

    private void OnFinishEvent ()
    {
        onFinishEvent.Invoke();
    }

    private void OnResetEvent()
    {
        onResetEvent.Invoke();
    }
}
