/*
 * Persists per-profile game settings in the game_preferences table and looks them up by profile
 * and game. New builds an entry that already has the next id and is bound to a profile and game.
 * IsPersistent keeps the guest profile's entries in memory only. FindLastPlayedGames turns the
 * stored lastPlayed times into a list of games, newest first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repository for game preferences.
/// </summary>
public class GamePreferencesRepository : SQLEntityRepository<GamePreferences> {

	public GamePreferencesRepository() : base() {}

	protected override String GetTableName () {
    return "game_preferences";
	}

  protected override String GetCreateTableQuery() {
    return 
      "CREATE TABLE `" + GetTableName() + "` ( " +
      "`id` TEXT NOT NULL, " +
      "`profileId` TEXT NOT NULL, " +
      "`gameId` TEXT NOT NULL, " +
      "`cursorType` TEXT, " +
      "`backgroundColor` TEXT, " +
      "`difficultyLevel` TEXT, " +
      "`lastPlayed` DATETIME, " +
      " PRIMARY KEY(`id`) )";
  }

	protected override List<String> GetEntityFieldsNames () {
    List<String> fieldNames = new List<String>();
    fieldNames.Add("id");
    fieldNames.Add("profileId");
    fieldNames.Add("gameId");
    fieldNames.Add("cursorType");
    fieldNames.Add("backgroundColor");
    fieldNames.Add("difficultyLevel");
    fieldNames.Add("lastPlayed");
		return fieldNames;
	}
	
  /// <summary>
  /// Gets the singleton instance of repository.
  /// </summary>
  /// <returns>Repository instance.</returns>
	public static new GamePreferencesRepository GetInstance () {
		return (GamePreferencesRepository) EntityRepository<GamePreferences>.instance;
	}

  /// <summary>
  /// Initializes the repository.
  /// </summary>
	public override void Initialize () {
		base.Initialize();
	}

  public GamePreferences FindByProfileAndGame(Profile profile, Game game) {
    foreach (GamePreferences preferences in FindAll()) {
      // Linear scan over all entries; returns null when the pair has no entry yet, which
      // Profile.GetGamePreferences answers by calling New.
      if (preferences.GetProfile() == profile && preferences.GetGame() == game) {
        return preferences;
      }
    }
    
    return null;
  }

  public List<Game> FindLastPlayedGames(Profile profile, int count = 5) {
    List<Game> games = new List<Game>();

    List<GamePreferences> preferences = FindByCriterion("profileId", profile.GetId());
    // Sorting oldest first and then reversing gives newest first.
    preferences.Sort((x, y) => x.GetLastPlayed().CompareTo(y.GetLastPlayed()));
    preferences.Reverse();

    foreach (GamePreferences preference in preferences) {
      games.Add(preference.GetGame());
    }

    // Min keeps the range inside the list: 3 entries with count 5 return all 3, while 8 entries
    // return the 5 most recent.
    return games.GetRange(0, Mathf.Min(count, games.Count));
  }

  public GamePreferences New(Profile profile, Game game) {
    GamePreferences entity = base.New();
    entity.SetProfile(profile);
    entity.SetGame(game);
    return entity;
  }

  protected override bool IsPersistent(GamePreferences entity) {
    // An entry whose profile cannot be resolved is still written; only the guest's entries are
    // skipped.
    return entity.GetProfile() == null || !entity.GetProfile().IsGuest();
  }

}
