/*
 * A stage whose star points must be activated in list order, which may be reversed on Show. Each
 * activation enables the next point; the last one schedules the controller's stage completion
 * after 0.75 s.
 */
using System.Collections.Generic;

using UnityEngine;

public class FollowTheStarsGameStage : GameStage {

	[SerializeField]
	protected List<StarPointGameObject> starPoints = new List<StarPointGameObject>();

	public bool randomReverse = true;

	void Start () {
		foreach (StarPointGameObject starPoint in starPoints) {
			// The per-iteration copy gives each listener its own point.
			StarPointGameObject point = starPoint;
			point.onActivated.AddListener(() => OnStarPointActivated(point));
		}
	}

	public override void Show () {
		base.Show ();
		if (randomReverse && Random.value > 0.5f) {
			starPoints.Reverse ();
		}

		starPoints[0].SetAsInteractive();
	}

	protected void OnStarPointActivated (StarPointGameObject starPoint) {
		// IndexOf reads the current order, so lookups stay right after a reversal.
		int starPointIndex = starPoints.IndexOf(starPoint);
		if (starPointIndex == starPoints.Count - 1) {
			FollowTheStarsGameController.GetInstance().Invoke("OnStageCompleted", 0.75f);
		}
		else {
			starPoints[starPointIndex+1].SetAsInteractive();
		}
	}
}
