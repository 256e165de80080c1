/*
 * Deals a memory board and judges pairs. Setup releases pooled cards, builds a board of shuffled
 * image pairs from the current folder and moves on to the next folder for the following round.
 * Each card turned face up is reported here; on the second, every card is disabled, then after a
 * delay the pair is turned back or removed and scored, and all cards are enabled again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemoryGameController : FiniteGameController {

	public Pooling cardPooling;

	/// <summary>
	/// Starts at 0, so the first round uses the first folder.
	/// </summary>
	protected int currentCardImageFolderIndex;

	public List<string> cardImageFolders = new List<string>();

	public string cardsMatchSound = string.Empty;

	private List<MemoryCard> facedUp = new List<MemoryCard>();

	private List<MemoryCard> cards = new List<MemoryCard>();

	protected override void Setup () {
		cardPooling.ReleaseAllObjects();
		facedUp.Clear();
		objects.Clear();
		base.Setup();
		PrepareBoard();

		// Advanced after the board is built, wrapping to 0 past the last folder.
		currentCardImageFolderIndex++;

		if (currentCardImageFolderIndex >= cardImageFolders.Count) {
			currentCardImageFolderIndex = 0;
		}
	}

	private void PrepareBoard () {
		objects.Clear();
		cards.Clear();
		int cols = (int) GetDifficulty().GetCardCols();
		int rows = (int) GetDifficulty().GetCardRows();

		// Loads every sprite in the folder; GetRange needs at least cols*rows/2 of them.
		List<Sprite> images = new List<Sprite>(Resources.LoadAll<Sprite>(cardImageFolders[currentCardImageFolderIndex]));
		images.Shuffle();
		// Integer division: a 3 by 3 board takes 4 images and makes 8 cards, so its last place stays
		// empty.
		images = images.GetRange(0, cols*rows/2);
		// Appending the list to itself gives each image twice before the second shuffle.
		images.AddRange(images);
		images.Shuffle();

		// The smaller of the sizes that fit cols in 14 units and rows in 8: for 4 by 3, 14/4.75 ≈
		// 2.95 and 8/3.5 ≈ 2.29, so 2.29 with a 0.57 gap.
		float cardSize = Mathf.Min(ComputeCardSize(cols, 14f), ComputeCardSize(rows, 8f));
		float gap = cardSize * 0.25f;

		// Centres the grid on the origin, then shifts it right by one unit.
		float x = -1*(cols-1)/2f*(cardSize+gap) + 1f;
		float y = -1*(rows-1)/2f*(cardSize+gap);

		for (int col = 0; col < cols; col++) {
			for (int row = 0; row < rows; row++) {
				// Only the inner loop breaks; later columns re-enter it and break at once.
				if (cards.Count == images.Count) break;
				MemoryCard card = cardPooling.GetObject().GetComponent<MemoryCard>();
				card.gameObject.transform.localPosition = new Vector3(x + col*(cardSize+gap), y + row*(cardSize+gap), 0);
				card.scale = cardSize/5;
				card.faceUpSprite = images[cards.Count];
                objects.Add(card.gameObject);
				cards.Add(card);
			}
		}
	}

	public void OnCardFaceUp (MemoryCard card) {
		facedUp.Add(card);
		if (facedUp.Count >= 2) {
			// Disabling every card stops a third from being flipped while the pair is shown.
			TurnOffCards();
			if (! MemoryCard.Match(facedUp[0], facedUp[1])) {
				Invoke("FaceDownPair", GetDifficulty().GetShowCardDuration());
			}
			else {
				Invoke("MatchPair", 1.5f);
			}
		}
	}

	private void FaceDownPair () {
		facedUp[0].FaceDown();
		facedUp[1].FaceDown();
		facedUp.Clear();
		TurnOnCards();
	}

	private void MatchPair () {
		facedUp[0].Dissapear();
		facedUp[1].Dissapear();
		facedUp.Clear();
		IncreaseScore();
        SoundController.GetInstance().PlayGameObjectSound(gameObject, cardsMatchSound);
        TurnOnCards();
	}

	private void TurnOffCards () {
		foreach (MemoryCard card in cards) {
			card.TurnOff();
		}
	}

	private void TurnOnCards () {
		foreach (MemoryCard card in cards) {
			card.TurnOn();
		}
	}

	private float ComputeCardSize (int cards, float boardSize, float gapRatio = 0.25f) {
		int gaps = (cards-1);
		// n cards plus n-1 gaps of gapRatio card widths fill boardSize.
		return boardSize / (cards + gaps*gapRatio);
	}

	public static MemoryGameController GetInstance () {
		return (MemoryGameController) GameController.GetInstance();
	}

	public MemoryGameDifficultyDesc GetDifficulty () {
		return (MemoryGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}
}
