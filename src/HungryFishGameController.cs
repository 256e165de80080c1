/*
 * Typed accessors for the hungry fish controller singleton and its difficulty settings; wrong
 * types make the casts throw.
 */
using UnityEngine;

public class HungryFishGameController : InfiniteGameController {

	public static HungryFishGameController GetInstance () {
		return (HungryFishGameController) GameController.GetInstance();
	}

	public HungryFishGameDifficultyDesc GetDifficulty () {
		return (HungryFishGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}
}
