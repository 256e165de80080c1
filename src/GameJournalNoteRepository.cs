using System;
using System.Collections.Generic;

/// <summary>
/// Repository for game journal notes.
/// </summary>
public class GameJournalNoteRepository : SQLEntityRepository<GameJournalNote> {

  public GameJournalNoteRepository () : base() {}

  protected override String GetTableName () {
    return "game_journal_note";
  }

  protected override List<String> GetEntityFieldsNames () {
    List<String> fieldNames = new List<String>();
    fieldNames.Add("id");
    fieldNames.Add("profileId");
    fieldNames.Add("date");
    fieldNames.Add("content");
    return fieldNames;
  }

  protected override String GetCreateTableQuery () {
    return
      "CREATE TABLE `" + GetTableName() + "` ( " +
      "`id` TEXT NOT NULL, " +
      "`profileId` TEXT NOT NULL, " +
      "`date` DATETIME NOT NULL, " +
      "`content` TEXT, " +
      "PRIMARY KEY(`id`) )";
  }

  /// <summary>
  /// Gets the singleton instance of repository.
  /// </summary>
  /// <returns>Repository instance.</returns>
  public static new GameJournalNoteRepository GetInstance () {
    return (GameJournalNoteRepository) EntityRepository<GameJournalNote>.instance;
  }

  /// <summary>
  /// The profile's note on the calendar day of date (the time of day is ignored), or null.
  /// </summary>
  public GameJournalNote FindByDate (Profile profile, DateTime date) {
    foreach (GameJournalNote note in FindByCriterion("profileId", profile.GetId())) {
      if (note.GetDate().Date == date.Date) {
        return note;
      }
    }

    return null;
  }
}
