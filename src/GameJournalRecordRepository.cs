/*
 * Persists play-session records in the game_journal_record table and answers per-profile questions
 * about them. Records are insert-only: IsUpdateAble returns false, so no snapshots are kept and
 * Flush never rewrites an existing row. The field list must match both the column names in the
 * create query and the entity's field names, because loaded rows are mapped back onto fields by
 * column name.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Repository for game journal records.
/// </summary>
public class GameJournalRecordRepository : SQLEntityRepository<GameJournalRecord> {

	public GameJournalRecordRepository() : base() {}

  protected override bool IsUpdateAble() {
    return false;
  }

	protected override String GetTableName() {
    return "game_journal_record";
	}

	protected override List<String> GetEntityFieldsNames() {
    List<String> fieldNames = new List<String>();
    fieldNames.Add("id");
    fieldNames.Add("profileId");
    fieldNames.Add("gameId");
    fieldNames.Add("timestamp");
    fieldNames.Add("difficultyLevel");
    fieldNames.Add("duration");
    fieldNames.Add("score");
    return fieldNames;
	}

  protected override String GetCreateTableQuery() {
    return 
      "CREATE TABLE `" + GetTableName() + "` ( " +
      "`id` TEXT NOT NULL, " +
      "`profileId` TEXT NOT NULL, " +
      "`gameId` TEXT NOT NULL, " +
      "`timestamp` DATETIME NOT NULL, " +
      "`difficultyLevel` TEXT NOT NULL, " +
      "`duration` INT NOT NULL, " +
      "`score` INT NOT NULL, " +
      "PRIMARY KEY(`id`) )";
  }
  
  /// <summary>
  /// Gets the singleton instance of repository.
  /// </summary>
  /// <returns>Repository instance.</returns>
	public static new GameJournalRecordRepository GetInstance() {
		return (GameJournalRecordRepository) EntityRepository<GameJournalRecord>.instance;
	}

  /// <summary>
  /// Initializes the repository.
  /// </summary>
	public override void Initialize() {
		base.Initialize();
	}

  public List<String> GetExistingMonths(Profile profile) {
    List<String> monthly = new List<string>();
    
    String last = String.Empty;
    foreach (GameJournalRecord record in FindByCriterion("profileId", profile.GetId())) {
      String month = record.GetMonth();

      // Only consecutive repeats are merged, so each month appears once only if FindByCriterion
      // returns the profile's records grouped by month.
      if (!month.Equals(last)) {
        monthly.Add(month);
      }

      last = month;
    }

    return monthly;
  }

  public bool ExistsRecordForProfile(Profile profile) {
    // Scans every stored record, not just this profile's, resolving each record's profile through
    // the profile repository.
    foreach (GameJournalRecord record in FindAll()) {
      if (record.GetProfile() == profile) {
        return true;
      }
    }

    return false;
  }

}
