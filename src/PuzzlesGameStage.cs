/*
 * Runs one puzzle stage. Each difficulty owns a child transform named after its id that holds its
 * PuzzleGameObject pieces. Listeners are attached to every piece once in Awake. Show picks the
 * current difficulty's pieces, resets progress and schedules PrepareScene after 1.5 seconds.
 * PrepareScene scatters the pieces at random until none overlap each other or a restricted area,
 * then activates them and dims the picture. Selecting a piece turns the others off, and placing
 * one turns the remaining ones back on. When none remain, the particles and the controller's
 * OnStageCompleted run 1.5 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class PuzzlesGameStage : GameStage
{
    public ParticleSystem stageCompletedParticles;
    public SpriteRenderer puzzlePicture;

    public string puzzlesShuffleSound = "sfxPuzzlesShuffle";

    /// <summary>
    /// Last piece reported as activated, cleared on each Show.
    /// </summary>
    protected PuzzleGameObject currentSelectedPuzzle;
    protected List<PuzzleGameObject> puzzles = new List<PuzzleGameObject>();
    /// <summary>
    /// Pieces of the current set not yet placed; reaching zero completes the stage.
    /// </summary>
    protected List<PuzzleGameObject> remainedPuzzles = new List<PuzzleGameObject>();

    /// <summary>
    /// Colliders whose areas the pieces may not start in, checked by IsSceneValid.
    /// </summary>
    public List<BoxCollider2D> restrictedAreas = new List<BoxCollider2D>();

    #region UNITY_CALLBACKS
    void Awake()
    {
        // initialize listeners to puzzle components only once
        foreach (var difficulty in GameDifficultyController.GetInstance().GetDifficulties())
        {
            foreach (var puzzle in FindPuzzles(difficulty))
            {
                // Each foreach iteration has its own puzzle variable, so every lambda forwards the
                // piece it was created for.
                puzzle.onActivated.AddListener(() =>
                {
                    OnPuzzleSelected(puzzle);
                });
                puzzle.onPosition.AddListener(() =>
                {
                    OnPuzzleOnPosition(puzzle);
                });
            }
        }
    }
    #endregion

    #region GAME_STAGE
    public override void Show()
    {
        base.Show();

        // Looking the set up again on every Show lets a difficulty change take effect at the next
        // stage.
        puzzles = FindPuzzles(PuzzlesGameController.GetInstance().GetDifficulty());

        remainedPuzzles.Clear();
        remainedPuzzles.AddRange(puzzles);
        currentSelectedPuzzle = null;

        puzzlePicture.color = Color.white;

        // Pieces of every difficulty are hidden, not only the current set, so pieces from another
        // difficulty do not stay visible.
        DeactivateAllPuzzles();

        // Hide cancels this pending call if the stage ends first.
        Invoke("PrepareScene", 1.5f);
    }

    public override void Hide()
    {
        base.Hide();

        CancelInvoke("PrepareScene");

        DeactivateAllPuzzles();
    }

    protected void PrepareScene()
    {
        // While paused, preparation is pushed back another 1.5 seconds and checked again.
        if (GameController.GetInstance().IsPaused())
        {
            Invoke("PrepareScene", 1.5f);
            return;
        }

        // repeat start position generation until scene is not invalid
        bool sceneValid = false;
        while (!sceneValid)
        {
            // for each puzzle set random position
            foreach (var puzzle in puzzles)
            {
                Vector3 spawnPosition = new Vector3();
                // Spawn centers are uniform over x from -8 to 8 and y from -4.5 to 4.5. There is
                // no attempt limit, so piece sizes and restricted areas must leave room for a
                // valid layout.
                spawnPosition.x = Random.Range(-8f, 8f);
                spawnPosition.y = Random.Range(-4.5f, 4.5f);
                puzzle.SetStartPosition(spawnPosition);
            }

            // check if puzzles overlap each other or restricted areas
            sceneValid = IsSceneValid();
        }

        // play sound
        SoundController.GetInstance().PlayGameObjectSound(gameObject, puzzlesShuffleSound);

        // activate puzzles
        foreach (var puzzle in puzzles)
        {
            puzzle.gameObject.SetActive(true);
        }

        // make picture not fully visible
        puzzlePicture.color = new Color(1, 1, 1, 0.2f);
    }

    /// <summary>
    /// Builds a box for every restricted area and for every piece at its start position. It returns
    /// false on the first intersection between a piece and an area or between two pieces.
    /// </summary>
    private bool IsSceneValid()
    {
        var restrictedAreasBounds = new List<Bounds>();
        var puzzlesBounds = new List<Bounds>();
        // get restricted areas bounds
        foreach (var restrictedArea in restrictedAreas)
        {
            // The center comes from the collider's world bounds and the size from its size
            // property. The 0.5 depth gives every box a z extent, because Intersects tests all
            // three axes.
            Bounds restrictedAreaBounds = new Bounds(restrictedArea.bounds.center, new Vector3(restrictedArea.size.x, restrictedArea.size.y, 0.5f));
            restrictedAreasBounds.Add(restrictedAreaBounds);
        }

        // get current puzzles bounds
        foreach (var puzzle in puzzles)
        {
            var collider = puzzle.GetComponent<BoxCollider2D>();

            // Adding the Vector2 offset widens it to a Vector3 with z 0, so the box centers on the
            // start position plus the collider offset.
            Bounds puzzleBounds = new Bounds(puzzle.GetStartPosition() + collider.offset, new Vector3(collider.size.x, collider.size.y, 0.5f));
            puzzleBounds.size = new Vector3(puzzleBounds.size.x, puzzleBounds.size.y, 0.5f);

            puzzlesBounds.Add(puzzleBounds);
        }

        // test no intersections
        foreach (var puzzleBounds in puzzlesBounds)
        {
            foreach (var restrictedAreaBounds in restrictedAreasBounds)
            {
                if (puzzleBounds.Intersects(restrictedAreaBounds))
                {
                    return false;
                }
            }

            foreach (var puzzleBounds2 in puzzlesBounds)
            {
                // Skips a box compared with itself; Bounds equality compares center and extents.
                if (puzzleBounds == puzzleBounds2)
                {
                    continue;
                }

                // Intersects counts touching edges, so pieces that only touch also force a new
                // layout.
                if (puzzleBounds.Intersects(puzzleBounds2))
                {
                    return false;
                }
            }
        }

        return true;
    }
    #endregion

    #region EVENTS
    private void OnPuzzleSelected(PuzzleGameObject selectedPuzzle)
    {
        // turn off all puzzles except the selected one
        foreach (var puzzle in puzzles)
        {
            if (puzzle != selectedPuzzle)
                puzzle.TurnOff();
        }

        // remember the selected puzzle
        currentSelectedPuzzle = selectedPuzzle;
    }

    private void OnPuzzleOnPosition(PuzzleGameObject completedPuzzle)
    {
        // remove the completed puzzle from remained ones
        remainedPuzzles.Remove(completedPuzzle);

        // increse game score
        GameController.GetInstance().IncreaseScore();

        // turn on all remained puzzles
        foreach (var puzzle in remainedPuzzles)
        {
            puzzle.TurnOn();
        }

        // in no more remain puzzles - stage completed
        if (remainedPuzzles.Count == 0)
        {
            // Both calls wait 1.5 seconds. The controller's OnStageCompleted is called by name
            // through MonoBehaviour.Invoke on that controller.
            Invoke("PlayStageCompletedParticles", 1.5f);
            PuzzlesGameController.GetInstance().Invoke("OnStageCompleted", 1.5f);
        }
    }
    #endregion

    #region HELPERS
    private void DeactivateAllPuzzles()
    {
        foreach (var difficulty in GameDifficultyController.GetInstance().GetDifficulties())
        {
            foreach (var puzzle in FindPuzzles(difficulty))
            {
                puzzle.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Find matches a direct child named by the difficulty id, so a missing child makes this throw.
    /// Passing true includes inactive pieces, which matters because pieces stay inactive until
    /// PrepareScene.
    /// </summary>
    private List<PuzzleGameObject> FindPuzzles(GameDifficultyDesc difficulty)
    {
        Transform puzzleContainer = transform.Find(difficulty.GetId());
        return new List<PuzzleGameObject>(puzzleContainer.GetComponentsInChildren<PuzzleGameObject>(true));
    }

    /// <summary>
    /// The particles are optional; without them only the controller's completion runs.
    /// </summary>
    private void PlayStageCompletedParticles()
    {
        if (stageCompletedParticles != null)
        {
            stageCompletedParticles.Play();
        }
    }
    #endregion
}
