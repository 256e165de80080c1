/*
 * Base for the game controllers: it keeps the score and a pause flag, and ties game resets to
 * difficulty changes. Awake subscribes OnDifficultyChanged to the difficulty controller and Start
 * calls it once. So the first Start and every later difficulty change zero the score and run the
 * subclass's Setup. Subclasses report objects through OnObjectActivated and OnObjectFinished, and
 * override Setup and OnCompleted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class GameControllerEvent : UnityEvent {

}

public class GameController : MonoBehaviour {

  /// <summary>
  /// Only stored and reported here; subclasses decide what pausing stops, and listeners learn of
  /// changes through the two events.
  /// </summary>
  protected bool isPaused = false;
  protected int score;
  [HideInInspector]
  public GameControllerEvent onPauseEvent = new GameControllerEvent();
  [HideInInspector]
  public GameControllerEvent onResumeEvent = new GameControllerEvent();

  public bool showScore = true;
  public bool increaseScoreOnObjectActivation = true;

  protected virtual void Awake() {
    GameDifficultyController.GetInstance().onDifficultyChanged.AddListener(OnDifficultyChanged);
  }

  protected virtual void Start() {
    OnDifficultyChanged();
  }

  public static GameController GetInstance () {
		return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	
  protected virtual void Setup () {
  }

  protected virtual void OnCompleted () {
  }

	public virtual void OnObjectActivated(GameObject gameObject) {
    if (!this.increaseScoreOnObjectActivation) {
      return;  
    }

    IncreaseScore();
	}

	public virtual void OnObjectFinished(GameObject gameObject) {
	}

  protected virtual void OnDifficultyChanged () {
    SetScore(0);
    Setup();
  }

  public virtual void IncreaseScore () {
    SetScore(score + 1);
	}
	
  public virtual int GetScore () {
    return score;
  }

  protected virtual void SetScore (int newScore) {
    score = newScore;
    // With showScore off the value still changes, but the HUD text is left as it was.
    if (showScore) {
      GameGUIController.GetInstance().HUDOverlay.scoreText.text = score.ToString();
    }
	}

  public void Pause () {
    this.isPaused = true;
    this.onPauseEvent.Invoke();
  }

  public void Resume () {
    this.isPaused = false;
    this.onResumeEvent.Invoke();
  }

  public bool IsPaused () {
    return this.isPaused;
  }

  public GameDifficultyDesc GetDifficulty () {
    return GameDifficultyController.GetInstance().GetDifficulty();
  }
}
