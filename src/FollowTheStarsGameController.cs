/*
 * Typed accessors for the shared controller singleton, its difficulty settings and its current
 * stage; each cast throws InvalidCastException on another type.
 */
using UnityEngine;

public class FollowTheStarsGameController : StagedGameController {

	public static FollowTheStarsGameController GetInstance () {
		return (FollowTheStarsGameController) GameController.GetInstance();
	}

	public FollowTheStarsGameDifficultyDesc GetDifficulty () {
		return (FollowTheStarsGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}

	public new FollowTheStarsGameStage GetStage () {
		return (FollowTheStarsGameStage) base.GetStage ();
	}
}
