/*
 * Runs a game as an ordered, cycling list of stages, showing one at a time. OnStageCompleted
 * scores, plays a sound and may show the trophy. It then moves to the next stage after a delay or,
 * on the last stage, finishes the game, which shows the repeat button or wraps back to the first
 * stage. Pause-screen buttons step backward and forward through the stages, while repeat or a
 * difficulty change restarts from the first stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StagedGameController : GameController {

  public bool increaseScoreOnStageCompleted;

  public bool showRepeatButton = true;
  public float showRepeatButtonDelay = 1f;
  public float nextStageShowDelay = .5f;

  public string stageCompletedSound = String.Empty;
  public string lastStageCompletedSound = String.Empty;

  public bool showTrophyWhenStageCompleted;
  public bool showTrophyWhenLastStageCompleted;

  protected GameStage currentStage;
  [SerializeField]
  protected List<GameStage> stages = new List<GameStage>();

  protected override void Awake() {
    base.Awake();
    // stages must hold at least one entry, since this line and the last-stage lookup index into
    // it.
    this.currentStage = stages[0];
  }

  protected override void Start() {
    base.Start();
    // base.Start already ran Setup through OnDifficultyChanged, so the first stage is set up twice
    // on start.
    Setup();

    GameGUIController.GetInstance().HUDOverlay.repeatButton.OnChange.AddListener(Setup);

    GameGUIController.GetInstance().pauseScreen.previousStageButton.gameObject.SetActive(true);
    GameGUIController.GetInstance().pauseScreen.previousStageButton.OnChange.AddListener(GoToPrevStage);

    GameGUIController.GetInstance().pauseScreen.nextStageButton.gameObject.SetActive(true);
    GameGUIController.GetInstance().pauseScreen.nextStageButton.OnChange.AddListener(GoToNextStage);
  }

  protected override void Setup() {
    base.Setup();
    GameGUIController.GetInstance().HUDOverlay.repeatButton.Hide();
    GameGUIController.GetInstance().HUDOverlay.trophy.Hide();

    this.ShowStage(stages[0]);
  }

  public GameStage GetStage() {
    return this.currentStage ?? this.stages[0];
  }

  public virtual void OnStageCompleted () {
    if (increaseScoreOnStageCompleted) {
      IncreaseScore();  
    }

    if (GetStage() == this.GetLastStage()) {
      if (lastStageCompletedSound != String.Empty) {
        SoundController.GetInstance().PlayGameObjectSound(gameObject, lastStageCompletedSound);
      }

      if (showTrophyWhenLastStageCompleted) {
        this.ShowTrophy();
      }

      this.OnCompleted();
      return;
    }

    if (this.stageCompletedSound != String.Empty) {
      SoundController.GetInstance().PlayGameObjectSound(gameObject, this.stageCompletedSound);
    }

    if (this.showTrophyWhenStageCompleted) {
      this.ShowTrophy();
    }

    // A trophy shown above stays visible until ShowStage hides it when the next stage appears.
    Invoke("GoToNextStage", this.nextStageShowDelay);
  }

  protected override void OnCompleted() {
    base.OnCompleted();
    if (this.showRepeatButton) {
      Invoke("ShowRepeatButton", this.showRepeatButtonDelay);
    } else {
      Invoke("GoToNextStage", this.nextStageShowDelay);
    }
  }

  protected virtual void ShowStage(GameStage stage) {
    foreach (GameStage stg in stages) {
      stg.Hide();
    }

    this.currentStage = stage;
    stage.Show();
    GameGUIController.GetInstance().HUDOverlay.trophy.Hide();
  }

  protected void GoToPrevStage() {
    int currentStageIndex = stages.IndexOf(GetStage()) - 1;
    if (currentStageIndex < 0) {
      // Wraps backwards: with 3 stages, going back from index 0 gives -1, then 3 + -1 = 2, the
      // last stage.
      currentStageIndex = stages.Count + currentStageIndex;
    }

    ShowStage(stages[currentStageIndex % stages.Count]);
  }

  protected void GoToNextStage() {
    int currentStageIndex = stages.IndexOf(GetStage()) + 1;
    // From the last stage, index 3 of 3 stages wraps to 0 through the modulo.
    ShowStage(stages[currentStageIndex % stages.Count]);
  }

  protected GameStage GetLastStage() {
    return stages[stages.Count - 1];
  }

  protected void ShowRepeatButton() {
    GameGUIController.GetInstance().HUDOverlay.repeatButton.Show();
  }

  protected void ShowTrophy () {
    GameGUIController.GetInstance().HUDOverlay.trophy.Show();
  }

}
