/*
 * A butterfly that follows the current stage's path only while focused: focus sets the requested
 * speed from the difficulty, blur drops it to zero and halves its animation speed, and reaching
 * the path's end calls OnFinish.
 */
using UnityEngine;

/**
 * ButterflyGameObject.
 */
public class ButterflyGameObject : SpineGameObject
{
    protected PathFollowing pathFollowing;

    // override awake
    protected override void Awake()
    {
        // super
        base.Awake();

        // add path following
        pathFollowing = gameObject.AddComponent<PathFollowing>();
        pathFollowing.onPathCompleted.AddListener(OnFinish);
    }

    // setup
    protected override void Setup()
	{
		base.Setup();

        // reset pathfollowing
        this.pathFollowing.acceleration = ButterflyGameController.GetInstance().GetDifficulty().GetAcceleration();
        // The path comes from the current stage, so the stage must be set before Setup runs;
        // acceleration is copied on each setup, so difficulty changes apply.
        this.pathFollowing.SetPath(ButterflyGameController.GetInstance().GetStage().GetPath(), true, 1);        

		// status
		this.OnBlur();
	}
		
	// focus
	protected override void OnFocus ()
	{
		base.OnFocus();
		
		// animation
		this.spineController.SetAnimationTimeScale(1.0f);

        // speed up
        this.pathFollowing.requestedSpeed = ButterflyGameController.GetInstance().GetDifficulty().GetVelocity();
    }
	
	// blur
	protected override void OnBlur ()
	{
		base.OnBlur();
				
		// animation
		this.spineController.SetAnimationTimeScale(0.5f);

        // stop
        this.pathFollowing.requestedSpeed = 0;
	}
}
