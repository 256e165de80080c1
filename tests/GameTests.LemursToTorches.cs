using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public partial class GameTests
{
    [Fact]
    public void Lemurs_PoppedUpLemurScoresUntilItHidesAgain()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<LemursGameController, LemursGameDifficultyDesc>();
        var lemurs = new List<LemurGameObject>();
        for (int i = 0; i < 3; i++)
        {
            LemurGameObject lemur = Kit.Widget<LemurGameObject>(g.root);
            Kit.Set(lemur, "particles", Kit.Go("Particles", lemur.gameObject).AddComponent<ParticleSystem>());
            lemurs.Add(lemur);
        }
        Kit.Set(g.controller, "lemurs", lemurs);
        Kit.Run(g.root);
        // No lemur shows at the start; after 26 frames exactly one does.
        Assert.DoesNotContain(lemurs, l => l.IsShown());
        Kit.Frames(26);
        LemurGameObject shown = lemurs.Single(l => l.IsShown());
        Kit.Look(shown.gameObject, 0.5f);
        Kit.Away();
        // Looking at the shown lemur scores and plays its particles.
        Assert.Equal("1", Kit.Score(g));
        Assert.True(Kit.Get<ParticleSystem>(shown, "particles").isPlaying);
        // After the Reset event the next lemur shows within 27 frames.
        Kit.Event(shown, "Reset");
        Kit.Frames(27);
        LemurGameObject next = lemurs.Single(l => l.IsShown());
        Kit.Frames(51);
        // Left unseen for 51 frames, it has hidden again, so looking at it no longer scores.
        Kit.Look(next.gameObject, 0.5f);
        Assert.Equal("1", Kit.Score(g));
    }

    [Fact]
    public void Memory_MatchedPairsScoreAndClearTheBoard()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<MemoryGameController, MemoryGameDifficultyDesc>();
        MemoryGameController c = (MemoryGameController)g.controller;
        MemoryGameDifficultyDesc d = g.difficulty.GetComponent<MemoryGameDifficultyDesc>();
        // A 2 by 2 board holds two pairs.
        Kit.Set(d, "cardCols", new GameDifficultyDesc.IntRange(2, 2));
        Kit.Set(d, "cardRows", new GameDifficultyDesc.IntRange(2, 2));
        MemoryCard pattern = Kit.Widget<MemoryCard>(null);
        pattern.gameObject.AddComponent<SpriteRenderer>();
        pattern.gameObject.AddComponent<Focusable>();
        // A pool of nine cards is enough for the 3 by 3 board below.
        c.cardPooling = Kit.Pool(g.root, pattern, 9);
        c.cardImageFolders.Add("Graphics/Memory/Cards");
        c.cardImageFolders.Add("Graphics/Avatars");
        // Scores come only from matched pairs, not from turning cards.
        c.increaseScoreOnObjectActivation = false;
        Kit.Run(g.root);
        List<MemoryCard> cards = c.objects.Select(o => o.GetComponent<MemoryCard>()).ToList();
        // b has a different picture; a2 and b2 are the other cards of each pair, taken from the
        // end because a is the first card.
        MemoryCard a = cards[0], b = cards.First(x => x.faceUpSprite != a.faceUpSprite);
        MemoryCard a2 = cards.Last(x => x.faceUpSprite == a.faceUpSprite), b2 = cards.Last(x => x.faceUpSprite == b.faceUpSprite);
        Kit.Look(a.gameObject, 1.1f);
        Kit.Look(b.gameObject, 1.1f);
        Kit.Frames(20);
        // Two cards with different pictures score nothing.
        Assert.Equal("0", Kit.Score(g));
        foreach (MemoryCard[] pair in new[] { new[] { a, a2 }, new[] { b, b2 } })
        {
            Kit.Look(pair[0].gameObject, 1.1f);
            Kit.Look(pair[1].gameObject, 1.1f);
            Kit.Frames(20);
        }
        Assert.Equal("2", Kit.Score(g));
        // Every matched card ends tagged Finish.
        Assert.All(cards, x => Assert.Equal("Finish", x.tag));
        Kit.Frames(15);
        Assert.True(Kit.RepeatShown(g));

        // The default 3 by 3 board holds four pairs and leaves its last place empty.
        Kit.Set(d, "cardCols", new GameDifficultyDesc.IntRange(3, 3));
        Kit.Set(d, "cardRows", new GameDifficultyDesc.IntRange(3, 3));
        Kit.Press(g.hud.repeatButton);
        Assert.Equal(8, c.objects.Count);
    }

    [Fact]
    public void Monsters_LookedAtMonsterScoresAndUnseenOneWalksOff()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<MonstersGameController, MonstersGameDifficultyDesc>();
        MonsterGameObject pattern = Kit.Widget<MonsterGameObject>(null);
        pattern.gameObject.AddComponent<GazeAwareComponent>();
        PoolingMixer mixer = Kit.Mixer(g, pattern);
        Kit.Run(g.root);
        // The first monster comes out after 26 frames.
        Kit.Frames(26);
        MonsterGameObject monster = Kit.Out(mixer).GetComponent<MonsterGameObject>();
        Kit.Look(monster.gameObject, 0.2f);
        Kit.Away();
        Assert.Equal("1", Kit.Score(g));
        // A scored monster stops reacting to gaze.
        Assert.False(monster.GetComponent<GazeAwareComponent>().enabled);
        Kit.Event(monster, "Finish");
        Kit.Frames(1);
        Assert.False(monster.gameObject.activeSelf);
        Kit.Frames(26);
        MonsterGameObject next = Kit.Out(mixer).GetComponent<MonsterGameObject>();
        int finished = 0;
        next.onFinished.AddListener(() => finished++);
        // Left unseen for 220 frames, the next monster finishes once without scoring.
        Kit.Frames(220);
        Assert.Equal((1, "1"), (finished, Kit.Score(g)));
    }

    [Fact]
    public void Puzzles_PiecesDroppedHomeScoreAndCompleteThePicture()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<PuzzlesGameController, PuzzlesGameDifficultyDesc>();
        g.controller.increaseScoreOnObjectActivation = false;
        PuzzlesGameStage stage = Kit.Go("Stage", g.root).AddComponent<PuzzlesGameStage>();
        stage.puzzlePicture = Kit.Go("Picture", stage.gameObject).AddComponent<SpriteRenderer>();
        GameObject medium = Kit.Go("Medium", stage.gameObject);
        var pieces = new List<PuzzleGameObject>();
        for (int i = 0; i < 2; i++)
        {
            PuzzleGameObject piece = Kit.Widget<PuzzleGameObject>(medium);
            piece.gameObject.AddComponent<Focusable>();
            // The pieces start at x -1.5 and 1.5.
            piece.transform.position = new Vector3(3 * i - 1.5f, 0, 0);
            pieces.Add(piece);
        }
        Kit.Set(g.controller, "stages", new List<GameStage> { stage });
        Kit.Run(g.root);
        Kit.Frames(150);
        foreach (PuzzleGameObject piece in pieces)
        {
            Kit.Look(piece.gameObject, 0.4f);
            // Gaze picks the piece up; the cursor then moves to its home position to drop it
            // there.
            EngineHost.MousePosition = Camera.main.WorldToScreenPoint(Kit.Get<Vector3>(piece, "basePosition"));
            Kit.Frames(150);
        }
        Assert.Equal("2", Kit.Score(g));
        Kit.Frames(30);
        Assert.True(Kit.RepeatShown(g));
    }

    [Fact]
    public void Race_GazeDrivesTheCarAfterTheCountdownThroughEveryLap()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<RaceGameController, RaceGameDifficultyDesc>();
        // Scoring counts laps, shown as the lap over the total.
        g.controller.increaseScoreOnObjectActivation = false;
        RaceGameStage stage = Kit.Go("Stage", g.root).AddComponent<RaceGameStage>();
        iTweenPath path = stage.gameObject.AddComponent<iTweenPath>();
        path.nodes.AddRange(new[] { Vector3.zero, new Vector3(2, 0, 0) });
        Kit.Set(stage, "path", path);
        CountDownGameObject countDown = Kit.Add<CountDownGameObject>(g.root);
        RacingCarGameObject car = Kit.Widget<RacingCarGameObject>(g.root);
        car.engineSound = "sfxEngine";
        car.gameObject.AddComponent<GazeAwareComponent>().HasGaze = true;
        Kit.Set(g.controller, "stages", new List<GameStage> { stage });
        Kit.Set(g.controller, "racingCar", car);
        Kit.Set(g.controller, "countDownCounter", countDown);
        Kit.Run(g.root);
        Kit.Frames(10);
        // Before the countdown finishes the car holds still, though it has gaze, and the first lap
        // is already shown.
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Equal("1 / 3", Kit.Score(g));
        Kit.Event(countDown, "Finish");
        // After the countdown the car runs the path for all three laps, and then the round
        // completes.
        Kit.Frames(20);
        Assert.Equal("2 / 3", Kit.Score(g));
        Kit.Frames(60);
        Assert.Equal(("3 / 3", 3), (Kit.Score(g), g.controller.GetScore()));
        Assert.True(Kit.RepeatShown(g));
    }

    [Fact]
    public void Scarecrow_ScaredCrowScoresAndCrowOnTheScarecrowDoesNot()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<ScarecrowGameController, ScarecrowGameDifficultyDesc>();
        ScarecrowGameObject scarecrow = Kit.Add<ScarecrowGameObject>(g.root);
        CrowGameObject pattern = Kit.Widget<CrowGameObject>(null);
        pattern.target = scarecrow.gameObject;
        PoolingMixer mixer = Kit.Mixer(g, pattern);
        Kit.Run(g.root);
        int finished = 0;
        // Every pooled crow is watched, since which one comes out first is not known in advance.
        foreach (GameObject o in Kit.Get<GameObject[]>(mixer.poolings[0], "pool"))
            o.GetComponent<CrowGameObject>().onFinished.AddListener(() => finished++);
        Kit.Frames(26);
        CrowGameObject crow = Kit.Out(mixer).GetComponent<CrowGameObject>();
        Kit.Look(crow.gameObject, 0.2f);
        Kit.Away();
        Assert.Equal("1", Kit.Score(g));
        Kit.Frames(30);
        // The scared crow finishes within 30 frames.
        Assert.Equal(1, finished);
        Kit.Frames(26);
        crow = Kit.Out(mixer).GetComponent<CrowGameObject>();
        // A crow that touched the scarecrow finishes when looked at but does not score.
        scarecrow.SendMessage("OnTriggerEnter2D", crow.GetComponent<Collider2D>());
        Kit.Look(crow.gameObject, 0.3f);
        Kit.Away();
        Kit.Frames(20);
        Assert.Equal((2, "1"), (finished, Kit.Score(g)));
    }

    [Fact]
    public void Stars_RoundCompletesWhenEveryStarFinishedAndRepeats()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<StarsGameController, StarsGameDifficultyDesc>();
        StarGameObject a = Kit.Finite<StarGameObject>(g, "A"), b = Kit.Finite<StarGameObject>(g, "B");
        Kit.Run(g.root);
        Kit.Look(a.gameObject, 0.6f);
        Kit.Event(a, "Finish");
        Kit.Frames(20);
        // With one of the two stars left, the round is not complete.
        Assert.False(Kit.RepeatShown(g));
        Kit.Look(b.gameObject, 0.6f);
        Kit.Event(b, "Finish");
        Kit.Frames(20);
        Assert.Equal("2", Kit.Score(g));
        Assert.True(Kit.RepeatShown(g));
        Kit.Press(g.hud.repeatButton);
        Assert.False(Kit.RepeatShown(g));
        Kit.Look(a.gameObject, 0.6f);
        // The score carries on after the repeat.
        Assert.Equal("3", Kit.Score(g));
    }

    [Fact]
    public void Suns_CurrentLevelShowsAndItsSunScoresEveryRound()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<SunsGameController, SunsGameDifficultyDesc>(GameDifficultyDesc.DifficultyLevel.Easy, GameDifficultyDesc.DifficultyLevel.Medium);
        var levels = new List<GameObject>();
        SunGameObject sun = null;
        foreach (SunsGameDifficultyDesc d in g.difficulty.GetComponents<SunsGameDifficultyDesc>())
        {
            levels.Add(Kit.Go("Level", g.root));
            Kit.Set(d, "levelContainer", levels.Last());
            // The sun used below is the one in the last level.
            sun = Kit.Widget<SunGameObject>(levels.Last());
        }
        Kit.Run(g.root);
        // Only the second level's container is active.
        Assert.Equal((false, true), (levels[0].activeSelf, levels[1].activeSelf));
        Kit.Look(sun.gameObject, 0.3f);
        Assert.Equal("1", Kit.Score(g));
        // Scoring plays the effect1 animation.
        Assert.Equal("effect1", sun.GetComponent<SkeletonAnimation>().AnimationState.ToString());
        Kit.Event(sun, "Reset");
        Kit.Look(sun.gameObject, 0.3f);
        Assert.Equal("2", Kit.Score(g));
    }

    [Fact]
    public void SurpriseEgg_OpenedEggCompletesAndRepeatBringsAnotherSurprise()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<SurpriseEggGameController, SurpriseEggGameDifficultyDesc>();
        EggGameObject egg = Kit.Finite<EggGameObject>(g, "Egg");
        SkeletonAnimation skeleton = egg.GetComponent<SkeletonAnimation>();
        // Skins the surprise is picked from; default is never picked.
        skeleton.skeletonDataAsset = new SkeletonDataAsset("default", "chick", "bear", "car");
        Kit.Run(g.root);
        string first = skeleton.Skeleton.Skin.Name;
        Kit.Look(egg.gameObject, 0.6f);
        Kit.Event(egg, "Finish");
        Kit.Frames(20);
        Assert.Equal("1", Kit.Score(g));
        Assert.True(Kit.RepeatShown(g));
        Kit.Press(g.hud.repeatButton);
        // Repeat brings a different skin.
        Assert.NotEqual(first, skeleton.Skeleton.Skin.Name);
        Assert.NotEqual("default", skeleton.Skeleton.Skin.Name);
        Kit.Look(egg.gameObject, 0.6f);
        Assert.Equal("2", Kit.Score(g));
    }

    [Fact]
    public void Torches_LitStagesAdvanceAndTheLastOffersRepeat()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<TorchesGameController, TorchesGameDifficultyDesc>();
        var stages = new List<GameStage>();
        var torches = new List<TorchGameObject>();
        for (int s = 0; s < 2; s++)
        {
            TorchesGameStage stage = Kit.Go("Stage", g.root).AddComponent<TorchesGameStage>();
            // The first stage has two torches and the second has one.
            var own = Enumerable.Range(0, 2 - s).Select(_ => Kit.Widget<TorchGameObject>(stage.gameObject)).ToList();
            Kit.Set(stage, "torches", own);
            stages.Add(stage);
            torches.AddRange(own);
        }
        Kit.Set(g.controller, "stages", stages);
        Kit.Run(g.root);
        foreach (TorchGameObject torch in torches)
        {
            Kit.Look(torch.gameObject, 0.3f);
            Kit.Event(torch, "Finish");
            Kit.Frames(10);
            // The second stage starts only after both torches of the first stage are lit.
            Assert.Equal(torch != torches[0], stages[1].gameObject.activeSelf);
        }
        Assert.False(stages[0].gameObject.activeSelf);
        Assert.Equal("3", Kit.Score(g));
        Kit.Frames(10);
        Assert.True(Kit.RepeatShown(g));
        Kit.Press(g.hud.repeatButton);
        // Repeat returns to the first stage.
        Assert.Equal((true, false), (stages[0].gameObject.activeSelf, stages[1].gameObject.activeSelf));
    }
}
