/*
 * Runs a torches stage and counts the torches' onFinished events. When the count reaches the
 * number of torches, the stage fires its own event and tells the controller. The background
 * sprite's alpha eases each frame toward alphaRequired, which Show sets to 1. When fading is
 * enabled, completion sets it to 0 after 1.5 seconds, together with hiding the torches. Hide stops
 * torch sounds and makes the background transparent at once.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class TorchesGameStage : GameStage
{
    /// <summary>
    /// Torches finished since the last Show, compared against torches.Count.
    /// </summary>
    protected int activatedTorchesCounter;
    [SerializeField]
    protected List<TorchGameObject> torches;
    [SerializeField]
    protected Sprite background;
    public bool fadeBackgroundOutOnCompleted = true;

    protected float alphaRequired;

    public UnityEvent onStageCompleted = new UnityEvent();

    #region UNITY_CALLBACKS
    /// <summary>
    /// Listeners are added once here and Show only resets the counter, so subscriptions are not
    /// duplicated.
    /// </summary>
    private void Awake()
    {
        foreach (var torch in torches)
        {
            torch.onFinished.AddListener(OnTorchFinished);
        }
    }
    #endregion

    #region GAME_STAGE
    public override void Show()
    {
        base.Show();

        alphaRequired = 1;
        GameGUIController.GetInstance().backgroundObject.sprite = background;

        activatedTorchesCounter = 0;
        foreach (var torch in torches)
        {
            // Off then on re-runs each torch's disable and enable callbacks even when it was
            // already active.
            torch.gameObject.SetActive(false);
            torch.gameObject.SetActive(true);
        }
    }
    #endregion

    #region EVENTS
    /// <summary>
    /// With an empty torch list no event ever arrives, so the stage does not complete.
    /// </summary>
    protected void OnTorchFinished()
    {
        // increment activated count
        activatedTorchesCounter++;

        // validate
        if (activatedTorchesCounter >= torches.Count)
        {
            OnStageCompleted();
        }
    }

    protected void OnStageCompleted()
    {
        onStageCompleted.Invoke();
        TorchesGameController.GetInstance().OnStageCompleted();

        if (fadeBackgroundOutOnCompleted)
        {
            Invoke("HideAllTorches", 1.5f);
            Invoke("FadeBackgroundOut", 1.5f);
        }
    }
    #endregion

    #region HELPERS
    void Update()
    {
        Color spriteColor = GameGUIController.GetInstance().backgroundObject.color;
        float alphaCurrent = spriteColor.a;
        // Each frame closes 10% of the remaining gap: from 1 toward 0 the alpha goes 0.9, 0.81,
        // 0.729, so the fade speed depends on frame rate.
        float newAlpha = Mathf.Lerp(alphaCurrent, alphaRequired, .1f);
        GameGUIController.GetInstance().backgroundObject.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, newAlpha);
    }

    public override void Hide()
    {
        base.Hide();

        foreach (var torch in torches)
        {
            SoundController.GetInstance().StopGameObjectSound(torch.gameObject);
        }

        // Setting alpha 0 here means the next Show, which targets 1, fades the background in from
        // transparent.
        Color spriteColor = GameGUIController.GetInstance().backgroundObject.color;
        GameGUIController.GetInstance().backgroundObject.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 0);
    }

    protected void HideAllTorches()
    {
        foreach (var torch in torches)
        {
            torch.gameObject.SetActive(false);
        }
    }

    protected void FadeBackgroundOut()
    {
        alphaRequired = 0;
    }

    protected void FadeBackgroundIn()
    {
        alphaRequired = 1;
    }
    #endregion
}
