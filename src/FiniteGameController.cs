/*
 * Runs a game over a fixed set of scene objects, which is complete once every entry in objects
 * carries the Finish tag. The check runs each time an object reports finishing. Completion plays a
 * sound, may show the trophy and, after a delay, shows the repeat button. Pressing repeat calls
 * Setup, which hides both again and re-enables the objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FiniteGameController : GameController {

  public float gameCompletedDelay;
  public string gameCompletedSound = String.Empty;
  public float showRepeatButtonDelay = 1f;

  public bool showTrophyWhenCompleted;

  public List<GameObject> objects = new List<GameObject>();

  protected override void Start() {
    base.Start();

    // Repeat only resets the objects and HUD; the score is zeroed by GameController on a
    // difficulty change, not here.
    GameGUIController.GetInstance().HUDOverlay.repeatButton.OnChange.AddListener(() => {
      Setup();
    });
  }

  protected override void Setup() {
    GameGUIController.GetInstance().HUDOverlay.repeatButton.Hide();
    GameGUIController.GetInstance().HUDOverlay.trophy.Hide();

    foreach (GameObject obj in objects) {
      // Deactivate and activate again to trigger OnEnabled calls.
      obj.SetActive(false);
      obj.SetActive(true);
    }
  }

  public static FiniteGameController GetInstance () {
    return GameObject.FindGameObjectWithTag("GameController").GetComponent<FiniteGameController>();
  }
  
  public override void OnObjectFinished(GameObject gameObject) {
    base.OnObjectFinished (gameObject);

    // Any object without the Finish tag ends the check early, so completion is scheduled only when
    // all are finished; an empty list completes at once.
    foreach (GameObject obj in this.objects) {
      if (obj.tag != "Finish") {
        return;
      }
    }

    // Invoke finds the method by its name string, so renaming OnCompleted or ShowRepeatButton
    // silently stops the delayed call.
    Invoke("OnCompleted", gameCompletedDelay);
  }

  protected override void OnCompleted () {
    base.OnCompleted();
    SoundController.GetInstance().PlayGameObjectSound(gameObject, gameCompletedSound);

    if (this.showTrophyWhenCompleted) {
      this.ShowTrophy();
    }

    Invoke("ShowRepeatButton", showRepeatButtonDelay);
  }

  protected void ShowRepeatButton() {
    GameGUIController.GetInstance().HUDOverlay.repeatButton.Show();  
  }

  protected void ShowTrophy () {
    GameGUIController.GetInstance().HUDOverlay.trophy.Show();
  }
}
