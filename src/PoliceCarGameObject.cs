/*
 * Police car that follows the current stage's path with auto-rotation, accelerating to the
 * difficulty velocity while focused with a looping engine sound and slowing to zero on blur. Each
 * frame, engine pitch and volume rise with the share of that velocity reached; finishing the path
 * disables input and stops the sound.
 */
using UnityEngine;

/**
 * PoliceCarGameObject.
 */
public class PoliceCarGameObject : SpineGameObject
{
    // Path following
    protected PathFollowing pathFollowing;
    public string engineSound;

    // override awake
    protected override void Awake()
    {
        // super
        base.Awake();

        // add path following
        pathFollowing = gameObject.AddComponent<PathFollowing>();
        pathFollowing.onPathCompleted.AddListener(OnFinish);
        pathFollowing.autoRotate = true;
        pathFollowing.angleOffset = -90;
    }

    // setup
    protected override void Setup()
	{
		base.Setup();

        // stop engine sound
        StopSound();

        // reset pathfollowing
        this.pathFollowing.acceleration = CityCarGameController.GetInstance().GetDifficulty().GetAcceleration();
        this.pathFollowing.SetPath(CityCarGameController.GetInstance().GetStage().GetPath(), true, 1);
        // The car starts stopped until it gains focus.
        this.pathFollowing.requestedSpeed = 0;
	}
		
	// focus
	protected override void OnFocus ()
	{
		base.OnFocus();

        // engine sound
        PlaySound(engineSound, true);

        // speed up
        this.pathFollowing.requestedSpeed = CityCarGameController.GetInstance().GetDifficulty().GetVelocity();
    }
	
	// blur
	protected override void OnBlur ()
	{
		base.OnBlur();

        // stop
        this.pathFollowing.requestedSpeed = 0;
	}

    // update
    protected override void Update()
    {
        base.Update();

        // At velocity 2 and current speed 1, pitch is 1 + 0.5 × 0.5 = 1.25 and volume 0.2 + 0.2 ×
        // 0.5 = 0.3; at full speed they reach 1.5 and 0.4.
        SoundController.GetInstance().SetGameObjectSoundPitch(this.gameObject, 1.0f + 0.5f * pathFollowing.GetCurrentSpeed() / CityCarGameController.GetInstance().GetDifficulty().GetVelocity());
        SoundController.GetInstance().SetGameObjectSoundVolume(this.gameObject, 0.2f + 0.2f * pathFollowing.GetCurrentSpeed() / CityCarGameController.GetInstance().GetDifficulty().GetVelocity());
    }
    
	// Finish callback
	protected override void OnFinish ()
	{
        base.OnFinish();

        this.inputController.Disable();
        StopSound();
    }
}
