/*
 * Typed accessors for the monsters controller singleton and its difficulty settings; wrong types
 * make the casts throw.
 */
using UnityEngine;

public class MonstersGameController : InfiniteGameController {

	public static MonstersGameController GetInstance () {
		return (MonstersGameController) GameController.GetInstance();
	}

	public MonstersGameDifficultyDesc GetDifficulty () {
		return (MonstersGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}
}
