using System;

/// <summary>
/// A profile's free-text note for one day of the journal.
/// </summary>
public class GameJournalNote : Entity {

  protected String profileId;
  protected DateTime date;
  protected String content;

  public GameJournalNote () {
  }

  public void SetProfile (Profile profile) {
    profileId = profile.GetId();
  }

  public DateTime GetDate () {
    return date;
  }

  public void SetDate (DateTime date) {
    this.date = date;
  }

  public String GetContent () {
    return content;
  }

  public void SetContent (String content) {
    this.content = content;
  }
}
