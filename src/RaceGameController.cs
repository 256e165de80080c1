/*
 * Controls the race game. It gives typed access to the race difficulty, stage, car and countdown,
 * and shows the current lap on the HUD as "lap / laps". Each completed lap plays a sound, adds a
 * point and refreshes that counter, which is also refreshed whenever a stage is shown.
 */
using UnityEngine;

public class RaceGameController : StagedGameController
{
    public string lapCompletedSound = string.Empty;
    [SerializeField]
    protected RacingCarGameObject racingCar;
    [SerializeField]
    protected CountDownGameObject countDownCounter;

    #region STATIC_METHODS
    /// <summary>
    /// Returns null when the active controller is another type, since as yields null on a failed
    /// cast.
    /// </summary>
    public static RaceGameController GetInstance()
    {
        return GameController.GetInstance() as RaceGameController;
    }
    #endregion

    #region PUBLIC
    /// <summary>
    /// new hides the base method, so only calls made through a RaceGameController reference get
    /// this typed version.
    /// </summary>
    public new RaceGameDifficultyDesc GetDifficulty()
    {
        return GameDifficultyController.GetInstance().GetDifficulty() as RaceGameDifficultyDesc;
    }

    public new RaceGameStage GetStage()
    {
        return base.GetStage() as RaceGameStage;
    }

    public RacingCarGameObject GetRacingCar()
    {
        return this.racingCar;
    }
    #endregion

    #region STAGED_GAME_CONTROLLER
    protected override void ShowStage(GameStage stage)
    {
        base.ShowStage(stage);

        UpdateLapsCounter();
    }

    public CountDownGameObject GetCountDownCounter()
    {
        return countDownCounter;
    }
    #endregion

    #region EVENTS
    public void OnLapCompleted()
    {
        SoundController.GetInstance().PlayGameObjectSound(gameObject, lapCompletedSound);

        IncreaseScore();
        UpdateLapsCounter();
    }

    public void UpdateLapsCounter()
    {
        int laps = GetDifficulty().GetLaps();
        // The current lap is laps - lapsToGo + 1, clamped to 1..laps. With 3 laps, 3 to go shows 1
        // / 3 and 1 to go shows 3 / 3. 0 to go would give 4 but shows 3 / 3.
        int lap = Mathf.Clamp(laps - GetRacingCar().GetLapsToGo() + 1, 1, laps);
        GameGUIController.GetInstance().HUDOverlay.scoreText.text = lap + " / " + laps;
    }
    #endregion
}
