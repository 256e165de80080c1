/*
 * Sets up one race track. Show sets the stage background, hooks the car's finish to stage
 * completion, restarts the car and runs the countdown; Hide unhooks it. Each stage supplies the
 * path the car follows.
 */
using UnityEngine;

public class RaceGameStage : GameStage
{
    [SerializeField]
    protected iTweenPath path;
    [SerializeField]
    protected Sprite background;

    #region PUBLIC
    public iTweenPath GetPath()
    {
        return path;
    }
    #endregion

    #region GAME_STAGE
    public override void Show()
    {
        base.Show();

        GameGUIController.GetInstance().backgroundObject.sprite = background;

        // Removing before adding keeps a single subscription when Show runs more than once.
        RaceGameController.GetInstance().GetRacingCar().onFinished.RemoveListener(OnRaceCompleted);
        RaceGameController.GetInstance().GetRacingCar().onFinished.AddListener(OnRaceCompleted);
        // Turning the car off and on runs its OnDisable and OnEnable callbacks even when it was
        // already active.
        RaceGameController.GetInstance().GetRacingCar().gameObject.SetActive(false);
        RaceGameController.GetInstance().GetRacingCar().gameObject.SetActive(true);

        RaceGameController.GetInstance().GetCountDownCounter().RunCounter();
    }

    public override void Hide()
    {
        base.Hide();

        RaceGameController.GetInstance().GetRacingCar().onFinished.RemoveListener(OnRaceCompleted);
    }
    #endregion

    #region GAME_EVENTS
    protected void OnRaceCompleted()
    {
        RaceGameController.GetInstance().OnStageCompleted();
    }
    #endregion
}
