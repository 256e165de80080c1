/*
 * Holds a player's name, avatar, volumes and the defaults that GamePreferences falls back to. It
 * reaches per-game preferences through the preferences repository. The guest is recognised only by
 * its id matching ProfileRepository.GUEST_ID.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Represents the actual person that is currently playing the game.
/// </summary>
public class Profile : Entity {

	[SerializeField]
	protected String name;
	protected String avatarName;
	protected float soundVolume = 0.6f;
	protected float musicVolume = 0.4f;
	/// <summary>
	/// Defaults are kept as enum names, matching the strings GameDifficultyController compares
	/// against.
	/// </summary>
	protected String defaultDifficultyLevel = GameDifficultyDesc.DifficultyLevel.Medium.ToString();
	protected String defaultCursorType = ScreenCursor.CursorType.Crosshair.ToString();
	protected String defaultBackgroundColor = String.Empty;

	public Profile () {
	}

  public bool IsGuest() {
    return id.Equals(ProfileRepository.GUEST_ID);
  }

	public String GetName() {
		return name;
	}

	public void SetName(String name) {
		this.name = name;
	}

	public String GetAvatarName() {
		return avatarName;
	}

	public Sprite GetAvatar() {
		return GetAvatarSprite(GetAvatarName());
	}

	public void SetAvatarName(String avatarName) {
		this.avatarName = avatarName;
	}

  public float GetSoundVolume() {
    return this.soundVolume;
  }

	public void SetSoundVolume(float soundVolume) {
		this.soundVolume = soundVolume;
	}

	public float GetMusicVolume() {
		return this.musicVolume;
	}
		
	public void SetMusicVolume(float musicVolume) {
		this.musicVolume = musicVolume;
	}

  public String GetDefaultDifficultyLevel () {
    return this.defaultDifficultyLevel;
	}
	
	public void SetDefaultDifficultyLevel (String defaultDifficultyLevel) {
		this.defaultDifficultyLevel = defaultDifficultyLevel;
	}

  public String GetDefaultCursorType () {
		return this.defaultCursorType;
	}

	public void SetDefaultCursorType (String defaultCursorType) {
		this.defaultCursorType = defaultCursorType;
	}

  public String GetDefaultBackgroundColor () {
		return this.defaultBackgroundColor;
	}

  public void SetDefaultBackgroundColor (String defaultBackgroundColor) {
    this.defaultBackgroundColor = defaultBackgroundColor;
  }

  public static Sprite GetAvatarSprite (String avatarName) {
    // Resources.Load returns null when no sprite exists at that path, so a missing avatar gives
    // null rather than an exception.
    return Resources.Load<Sprite>("Graphics/Avatars/" + avatarName);
  }

  public GamePreferences GetGamePreferences (Game game = null) {
    if (game == null) {
      game = GameManager.GetGame();    
    }

    // When no entry exists, even a read creates and registers a new one bound to this profile and
    // game; the guest's entries are never written to the database.
    return GamePreferencesRepository.GetInstance().FindByProfileAndGame(this, game) ??
      GamePreferencesRepository.GetInstance().New(this, game);
  }

  public void AddLastPlayedGame(Game game) {
    GetGamePreferences(game).UpdateLastPlayed();
  }

  public List<Game> GetLastPlayedGames() {
    return GamePreferencesRepository.GetInstance().FindLastPlayedGames(this);
  }
}
