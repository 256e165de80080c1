/*
 * Fills one journal table row from a game record: 24-hour time, title tag, difficulty wrapped in #
 * tags, duration text, score and points per minute.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileJournalRecordRow : MonoBehaviour
{
    public Text timeText;
    public Text gameTitleText;
    public Text difficultyLevelText;
    public Text durationText;
    public Text scoreText;
    public Text pointsPerMinuteText;

    public void SetGameJournalRecord(GameJournalRecord gameJournalRecord)
    {
        timeText.text = gameJournalRecord.GetTimestamp().ToString("HH:mm");
        gameTitleText.text = gameJournalRecord.GetGame().GetTitleTag();
        difficultyLevelText.text = "#" + gameJournalRecord.GetDifficultyLevel() + "#";
        durationText.text = gameJournalRecord.GetDurationFriendly();
        scoreText.text = gameJournalRecord.GetScore().ToString();
        // Rounded to one decimal place: 12.36 becomes "12.4".
        pointsPerMinuteText.text = gameJournalRecord.GetPointsPerMinute().ToString("0.0");
    }
}
