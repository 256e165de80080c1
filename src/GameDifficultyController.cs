/*
 * Holds the difficulty descriptors attached as components to this object and tracks the current
 * one. The current one is chosen lazily from the difficulty level stored in the profile's
 * preferences for the current game. That level is mapped onto the descriptors that exist, falling
 * back to the first component. SetDifficulty by id stores the choice in those preferences and
 * raises onDifficultyChanged, which game controllers use to reset the score and rerun Setup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameDifficultyControllerEvent : UnityEngine.Events.UnityEvent {

}

public class GameDifficultyController : MonoBehaviour {
	protected List<GameDifficultyDesc> difficulties;
	protected GameDifficultyDesc current;

  public GameDifficultyControllerEvent onDifficultyChanged = new GameDifficultyControllerEvent();

	public static GameDifficultyController GetInstance () {
		return GameObject.FindGameObjectWithTag("DifficultyController").GetComponent<GameDifficultyController>();
	}

  public List<GameDifficultyDesc> GetDifficulties () {
    // Built once from GetComponents on first use and then cached, so components added later are
    // not seen; the [0] fallback in GetDefaultDifficulty needs at least one.
    this.difficulties = this.difficulties != null ? this.difficulties : new List<GameDifficultyDesc>(GetComponents<GameDifficultyDesc>());
    return this.difficulties;
  }

  public GameDifficultyDesc GetDifficulty () {
    this.current = this.current != null ? this.current : GetDefaultDifficulty();
    return this.current;
	}

  public void SetDifficulty (String difficultyId) {
    GameDifficultyDesc newDifficulty = FindById(difficultyId);
    if (newDifficulty != null) {
      SetDifficulty(newDifficulty);
    }
	}
	
	protected void SetDifficulty (GameDifficultyDesc difficulty) {
		// Choosing the instance that is already current does nothing: no preference write and no
		// event, so listeners do not reset the game.
		if (difficulty == this.current) {
			return;
		}

		this.current = difficulty;

    GameManager.GetProfile().GetGamePreferences().SetDifficultyLevel(difficulty.GetId());

    this.onDifficultyChanged.Invoke();
	}
	
	protected GameDifficultyDesc GetDefaultDifficulty () {
    // Example: a stored SuperEasy where only Easy and Medium components exist maps to Easy's id.
    // An unknown level or Medium maps to "Medium", and if no component has that id the first
    // component is used.
    return FindById(MapDifficultyLevelId(GameManager.GetProfile().GetGamePreferences().GetDifficultyLevel())) ?? GetDifficulties()[0];
		
	}

  protected GameDifficultyDesc FindById (String id) {
    foreach (GameDifficultyDesc difficulty in GetDifficulties()) {
      if (difficulty.GetId().Equals(id)) {
        return difficulty;
      }
    }

    return null;
  }

  protected GameDifficultyDesc Find(GameDifficultyDesc.DifficultyLevel difficultyLevel) {
    return FindById(difficultyLevel.ToString());
  }

  protected String MapDifficultyLevelId (String difficultyLevelId) {
    if (difficultyLevelId.Equals(GameDifficultyDesc.DifficultyLevel.SuperEasy.ToString())) {
      return (
        Find(GameDifficultyDesc.DifficultyLevel.SuperEasy) ??
        Find(GameDifficultyDesc.DifficultyLevel.Easy) ??
        Find(GameDifficultyDesc.DifficultyLevel.Medium)
      ).GetId();
    } else if (difficultyLevelId.Equals(GameDifficultyDesc.DifficultyLevel.Easy.ToString())) {
      return (
        Find(GameDifficultyDesc.DifficultyLevel.Easy) ??
        Find(GameDifficultyDesc.DifficultyLevel.Medium)
      ).GetId();
    } else if (difficultyLevelId.Equals(GameDifficultyDesc.DifficultyLevel.Hard.ToString())) {
      return (Find(GameDifficultyDesc.DifficultyLevel.Hard) ?? Find(GameDifficultyDesc.DifficultyLevel.Medium)).GetId();
    } else if (difficultyLevelId.Equals(GameDifficultyDesc.DifficultyLevel.SuperHard.ToString())) {
      return (
        Find(GameDifficultyDesc.DifficultyLevel.SuperHard) ??
        Find(GameDifficultyDesc.DifficultyLevel.Hard) ??
        Find(GameDifficultyDesc.DifficultyLevel.Medium)
      ).GetId();
    }

    return GameDifficultyDesc.DifficultyLevel.Medium.ToString();
  }
}
