/*
 * Stores one play session: the profile and game, the difficulty level name, its duration and
 * score, and when it happened. Profile and game are kept as ids and resolved through their
 * repositories on every get. The derived getters format this data for display.
 */
using System;

public class GameJournalRecord : Entity {

  protected String profileId;
  protected String gameId;
  protected String difficultyLevel;
  protected int duration;
  protected int score;
  protected DateTime timestamp = DateTime.Now;

  public GameJournalRecord() {
  }

  public void SetTimestamp(DateTime timestamp) {
    this.timestamp = timestamp;
  }

  public DateTime GetTimestamp() {
    return timestamp;
  }

  public String GetMonth() {
    return GetTimestamp().ToString("MM/yyyy");
  }

  public void SetProfile(Profile profile) {
    profileId = profile.GetId();
  }

  public Profile GetProfile() {
    return ProfileRepository.GetInstance().FindById(profileId);
  }

  public void SetGame(Game game) {
    gameId = game.GetId();
  }

  public Game GetGame() {
    return GameRepository.GetInstance().FindById(gameId);
  }

  public void SetDifficultyLevel(String difficultyLevel) {
    this.difficultyLevel = difficultyLevel;
  }

  public void SetDifficultyLevel(GameDifficultyDesc.DifficultyLevel difficultyLevel) {
    this.difficultyLevel = difficultyLevel.ToString();
  }

  public String GetDifficultyLevel() {
    return difficultyLevel;
  }

  public void SetDuration(int duration) {
    this.duration = duration;
  }

  public int GetDuration() {
    return duration;
  }

  public String GetDurationFriendly() {
    // Duration is treated as seconds: 125 gives 2 minutes and 5 seconds, shown as 2' 05" since D2
    // pads the seconds to two digits.
    int min = (GetDuration() / 60);
    int sec = (GetDuration() % 60); 

    return min + "' " + sec.ToString("D2") + "\"";
  }

  public void SetScore (int score) {
    this.score = score;
  }

  public int GetScore() {
    return score;
  }

  public float GetPointsPerMinute() {
    // Divides by minutes as a float: score 10 over 120 seconds gives 10 / 2 = 5. A zero duration
    // yields infinity, or NaN when the score is also 0.
    return GetScore() / (GetDuration() / 60f);
  }
}
