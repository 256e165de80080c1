/*
 * Typed singleton and difficulty accessors; Awake shuffles the stages and starts on the first, so
 * play begins on a random stage.
 */
using UnityEngine;

public class PuzzlesGameController : StagedGameController {

	public static PuzzlesGameController GetInstance () {
		return (PuzzlesGameController) GameController.GetInstance();
	}

	protected override void Awake () {
		base.Awake();
		stages.Shuffle();
		currentStage = stages[0];
	}

	public PuzzlesGameDifficultyDesc GetDifficulty () {
		return (PuzzlesGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}
}
