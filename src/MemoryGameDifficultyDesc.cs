/*
 * Difficulty settings for the memory game: the gaze activation time, column and row ranges for the
 * board (3 by 3 by default) and how many seconds a mismatched pair stays face up.
 */
using UnityEngine;

public class MemoryGameDifficultyDesc : GameDifficultyDesc {

	[SerializeField]
	protected float gazeActivationTime = 1.0f;

	[SerializeField]
	protected GameDifficultyDesc.IntRange cardCols = new GameDifficultyDesc.IntRange(3, 3);

	[SerializeField]
	protected GameDifficultyDesc.IntRange cardRows = new GameDifficultyDesc.IntRange(3, 3);

	[SerializeField]
	protected float showCardDuration = 1.5f;

	public override float GetGazeActivationTime () {
		return gazeActivationTime;
	}

	public GameDifficultyDesc.IntRange GetCardCols () {
		return cardCols;
	}

	public GameDifficultyDesc.IntRange GetCardRows () {
		return cardRows;
	}

	public float GetShowCardDuration () {
		return showCardDuration;
	}
}
