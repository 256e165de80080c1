/*
 * Stores per-profile, per-game settings: cursor type, background colour, difficulty level and the
 * time last played. A setting left null falls back to the owning profile's default, so only the
 * values a player changed need storing. NULL columns are skipped on load, which leaves those
 * fields null.
 */
using System;

public class GamePreferences : Entity {

	protected String profileId;
  protected String gameId;
  protected String cursorType;
	protected String backgroundColor;
	protected String difficultyLevel;
  /// <summary>
  /// Starts at creation time, and UpdateLastPlayed moves it forward; the repository orders recent
  /// games by it.
  /// </summary>
  protected DateTime lastPlayed = DateTime.Now;

	public GamePreferences () {
	}

  public Profile GetProfile () {
    return ProfileRepository.GetInstance().FindById(profileId);
  }

  public void SetProfile (Profile profile) {
    profileId = profile.GetId();
  }

  public Game GetGame () {
    return GameRepository.GetInstance().FindById(gameId);
  }

  public void SetGame (Game game) {
    gameId = game.GetId();
  }

  public String GetCursorType () {
    return cursorType ?? GetProfile().GetDefaultCursorType();
  }

	public void SetCursorType (String cursorType) {
		this.cursorType = cursorType;
	}

  public String GetBackgroundColor () {
    return backgroundColor ?? GetProfile().GetDefaultBackgroundColor();
	}

	public void SetBackgroundColor (String backgroundColor) {
		this.backgroundColor = backgroundColor;
	}

	public String GetDifficultyLevel () {
	  return difficultyLevel ?? GetProfile().GetDefaultDifficultyLevel();
	}
	
	public void SetDifficultyLevel (String difficultyLevel) {
		this.difficultyLevel = difficultyLevel;
	}

  public DateTime GetLastPlayed() {
    return lastPlayed;
  }

  public void UpdateLastPlayed() {
    lastPlayed = DateTime.Now;
  }
}
