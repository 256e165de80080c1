/*
 * Moves the race car along the stage's path with a PathFollowing component it adds itself. Setup
 * puts the car on the path with zero requested speed and following disabled. The countdown's
 * finish enables following, and the car requests the difficulty velocity only while it has focus.
 * Lap events go to the race controller, path completion finishes the car, and the engine sound's
 * pitch and volume follow the current speed.
 */
using UnityEngine;

public class RacingCarGameObject : AbstractGameObject
{
    public string engineSound;

    protected PathFollowing pathFollowing;

    #region UNITY_CALLBACKS
    /// <summary>
    /// The race controller and its countdown must exist when this Awake runs, since the countdown
    /// listener is attached here.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        pathFollowing = gameObject.AddComponent<PathFollowing>();
        pathFollowing.onPathCompleted.AddListener(OnFinish);
        pathFollowing.onLapCompleted.AddListener(OnLapCompleted);

        // enable auto-rotation
        pathFollowing.autoRotate = true;

        RaceGameController.GetInstance().GetCountDownCounter().onFinishEvent.AddListener(() =>
        {
            pathFollowing.enabled = true;
        });
    }
    #endregion

    #region ABSTRACT_GAME_OBJECT
    protected override void Setup()
    {
        base.Setup();

        // position transitions configuration
        pathFollowing.acceleration = RaceGameController.GetInstance().GetDifficulty().GetAcceleration();

        // start postion configuration
        pathFollowing.SetPath(RaceGameController.GetInstance().GetStage().GetPath(), true, 1);

        pathFollowing.lapsToGo = RaceGameController.GetInstance().GetDifficulty().GetLaps();

        // A zero request and a disabled follower keep the car still until the countdown ends and
        // the car gains focus.
        pathFollowing.requestedSpeed = 0f;
        pathFollowing.enabled = false;
    }

    /// <summary>
    /// OnBlur sets the request back to 0, so the car is driven forward only while it has focus.
    /// </summary>
    protected override void OnFocus()
    {
        base.OnFocus();

        PlaySound(engineSound, true);

        pathFollowing.requestedSpeed = RaceGameController.GetInstance().GetDifficulty().GetVelocity();
    }

    protected override void OnBlur()
    {
        base.OnBlur();

        pathFollowing.requestedSpeed = 0f;
    }

    protected override void Update()
    {
        base.Update();

        // The speed ratio r = current speed / difficulty velocity sets pitch 0.75 + 0.25r and
        // volume 0.2r. Stopped gives pitch 0.75 and volume 0; full speed gives 1.0 and 0.2.
        SoundController.GetInstance().SetGameObjectSoundPitch(gameObject, 0.75f + 0.25f * pathFollowing.GetCurrentSpeed() / RaceGameController.GetInstance().GetDifficulty().GetVelocity());
        SoundController.GetInstance().SetGameObjectSoundVolume(gameObject, 0.2f * pathFollowing.GetCurrentSpeed() / RaceGameController.GetInstance().GetDifficulty().GetVelocity());
    }

    protected override void OnFinish()
    {
        base.OnFinish();

        inputController.Disable();
        StopSound();
    }
    #endregion

    #region GAME_EVENTS
    /// <summary>
    /// Laps reported after the car has finished are ignored, so the score and the counter stop at
    /// the end.
    /// </summary>
    protected void OnLapCompleted()
    {
        if (state == GameObjectState.Finished)
            return;

        RaceGameController.GetInstance().OnLapCompleted();
    }
    #endregion

    #region PUBLIC
    public int GetLapsToGo()
    {
        return pathFollowing.lapsToGo;
    }
    #endregion
}
