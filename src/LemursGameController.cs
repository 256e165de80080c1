/*
 * Keeps up to the difficulty's maximum number of lemurs shown. Each unpaused frame, if fewer are
 * shown and no pop-up is pending, it schedules a random hidden lemur to pop up after the creation
 * delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class LemursGameController : GameController {

	[SerializeField]
	protected List<LemurGameObject> lemurs = new List<LemurGameObject>();

	public virtual void Update () {
		if (IsPaused()) {
			return;
		}

		// The IsInvoking check keeps at most one pop-up scheduled at a time.
		if (CountShownLemurs() < GetDifficulty().GetMaxObjects() && ! IsInvoking("PopUpRandomLemur")) {
			Invoke("PopUpRandomLemur", GetDifficulty().GetObjectCreationDelay());
		}
	}

	private void PopUpRandomLemur () {
		LemurGameObject lemur = lemurs.FindRandom(candidate => !candidate.IsShown());
		lemur.PopUp();
	}

	private int CountShownLemurs () {
		int count = 0;
		foreach (LemurGameObject lemur in lemurs) {
			if (lemur.IsShown()) {
				count++;
			}
		}
		return count;
	}

	public static LemursGameController GetInstance () {
		return (LemursGameController) GameController.GetInstance();
	}

	public LemursGameDifficultyDesc GetDifficulty () {
		return (LemursGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}
}
