/*
 * Plays a one-shot countdown animation on a SpineController and reports its end through
 * onFinishEvent, which the racing car listens to before it starts moving.
 */
using UnityEngine;
using UnityEngine.Events;

public class CountDownGameObject : MonoBehaviour
{
    [HideInInspector]
    public UnityEvent onFinishEvent = new UnityEvent();

    public string countDownAnimation = "counting";

    protected SpineController spineController;

    #region UNITY_CALLBACKS
    /// <summary>
    /// Reuses an existing SpineController or adds one. It freezes the animation while the game is
    /// paused by setting time scale 0, restores 1 on resume, and relays the controller's finish
    /// event.
    /// </summary>
    void Awake()
    {
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
        GameController.GetInstance().onPauseEvent.AddListener(() =>
        {
            spineController.SetAnimationTimeScale(0f);
        });
        GameController.GetInstance().onResumeEvent.AddListener(() =>
        {
            spineController.SetAnimationTimeScale(1f);
        });
        spineController.onFinishEvent.AddListener(() =>
        {
            onFinishEvent.Invoke();
        });
    }
    #endregion

    #region PUBLIC
    /// <summary>
    /// Resetting first makes the countdown restart from its beginning each time a stage is shown,
    /// and looping is off so it plays once.
    /// </summary>
    public void RunCounter()
    {
        spineController.ResetSpine();
        spineController.SetAnimation(countDownAnimation, false);
    }
    #endregion
}
