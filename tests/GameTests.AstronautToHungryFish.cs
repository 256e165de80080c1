/*
 * Plays the games from Astronaut to HungryFish, plus pooled monsters, in scenes built by hand.
 * Each test starts the program, creates a game scene with its controller and difficulty, and adds
 * only the objects that the rule under test needs. It then runs the root and drives it with looks,
 * presses, animation events and frame steps, reading the score as text through Kit.Score. The
 * helpers fill gaps in these scenes: Spawned fetches a pooled object, Touch delivers contacts that
 * Collider2D doesn't detect here, and Stage appends a stage, optionally with a two-node path, to
 * the controller's private list.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public partial class GameTests
{
    /// <summary>Waits past the longest creation delay; exactly one object is out.</summary>
    static GameObject Spawned(PoolingMixer m)
    {
        Kit.Frames(27);
        return Kit.Out(m);
    }

    /// <summary>The cursor follows a moving object, frame by frame.</summary>
    static void Follow(GameObject o, int frames)
    {
        for (int i = 0; i < frames; i++)
            Kit.Look(o, 0);
    }

    static void Touch(Component a, Component b)
    {
        // The message is sent both ways by hand, with each side getting the other's collider,
        // because Collider2D here detects no triggers.
        a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
    }

    static T Stage<T>(GameScene g, float pathY = float.NaN) where T : GameStage
    {
        T s = Kit.Go("Stage", g.root).AddComponent<T>();
        // Stages are appended to the controller's private stages list, so their order is the order
        // of the Stage calls.
        Kit.Get<List<GameStage>>(g.controller, "stages").Add(s);
        // NaN is the no-path default. It is tested with float.IsNaN, since NaN never equals
        // itself.
        if (!float.IsNaN(pathY))
        {
            iTweenPath path = Kit.Go("Path", s.gameObject).AddComponent<iTweenPath>();
            // The path runs from x 0 to x 1 at the given height, so pathY 2 gives (0,2,0) to
            // (1,2,0).
            path.nodes.Add(new Vector3(0, pathY, 0));
            path.nodes.Add(new Vector3(1, pathY, 0));
            Kit.Set(s, "path", path);
        }
        return s;
    }

    /// <summary>
    /// This throws InvalidCastException for a controller that isn't staged.
    /// </summary>
    static GameStage Current(GameScene g) => ((StagedGameController)g.controller).GetStage();

    [Fact]
    public void Astronaut_LookedAtObjectsScoreAndThoseHittingTheAstronautFade()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<AstronautGameController, AstronautGameDifficultyDesc>();
        AstronautGameController c = (AstronautGameController)g.controller;
        c.astronaut = Kit.Widget<AstronautGameObject>(g.root).gameObject;
        c.astronaut.transform.position = Vector3.zero;
        PoolingMixer m = Kit.Mixer(g, Kit.Widget<SpaceGameObject>(null));
        Kit.Run(g.root);
        GameObject a = Spawned(m);
        // A 0.2 s press scores. The Finish event then takes the object out after one frame.
        Kit.Press(a.transform, 0.2f);
        Assert.Equal("1", Kit.Score(g));
        Kit.Event(a.transform, "Finish");
        Kit.Frames(1);
        Assert.False(a.activeSelf);
        GameObject b = Spawned(m);
        // Only the astronaut gets the trigger. After 20 frames the object is gone but the score is
        // still 1, so a hit doesn't score.
        c.astronaut.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        Kit.Frames(20);
        Assert.False(b.activeSelf);
        Assert.Equal(1, c.GetScore());
    }

    [Fact]
    public void Balloons_PoppedBalloonsScoreCompleteTheRoundAndRepeat()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<BalloonsGameController, BalloonsGameDifficultyDesc>();
        BalloonGameObject a = Kit.Finite<BalloonGameObject>(g), b = Kit.Finite<BalloonGameObject>(g);
        Kit.Run(g.root);
        Kit.Press(a, 0.7f);
        Assert.Equal("1", Kit.Score(g));
        // Finishing both balloons shows the repeat button. After a repeat the score carries on to
        // 2. With only a finished, the round isn't over and the button stays hidden.
        Kit.Event(a, "Finish");
        Kit.Event(b, "Finish");
        Kit.Frames(15);
        Assert.True(Kit.RepeatShown(g));
        Kit.Press(g.hud.repeatButton);
        Kit.Press(a, 0.7f);
        Assert.Equal("2", Kit.Score(g));
        Kit.Event(a, "Finish");
        Kit.Frames(15);
        Assert.False(Kit.RepeatShown(g));
    }

    [Fact]
    public void Bombs_LookedAtBombsScoreAndGoBackToThePool()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<BombsGameController, BombsGameDifficultyDesc>();
        PoolingMixer m = Kit.Mixer(g, Kit.Widget<BombGameObject>(null));
        Kit.Run(g.root);
        GameObject bomb = Spawned(m);
        Kit.Press(bomb.transform, 0.7f);
        Assert.Equal("1", Kit.Score(g));
        Kit.Event(bomb.transform, "Finish");
        Kit.Frames(1);
        // After Finish no bomb is active, and Spawned still finds a new one, so the mixer keeps
        // producing bombs.
        Assert.Equal(0, m.CountActiveObjects());
        Spawned(m);
    }

    [Fact]
    public void Butterfly_FollowedButterflyFliesThroughTheStages()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<ButterflyGameController, ButterflyGameDifficultyDesc>();
        ButterflyGameObject b = Kit.Widget<ButterflyGameObject>(g.root);
        Kit.Set(g.controller, "butterfly", b);
        // The stage paths lie at heights 0 and 2, and the second stage gets an empty flower list.
        ButterflyGameStage s1 = Stage<ButterflyGameStage>(g, 0), s2 = Stage<ButterflyGameStage>(g, 2);
        FlowerGameObject f = Kit.Add<FlowerGameObject>(s1.gameObject);
        f.particleEffect = f.gameObject.AddComponent<ParticleSystem>();
        Kit.Set(s1, "flowers", new List<FlowerGameObject> { f });
        Kit.Set(s2, "flowers", new List<FlowerGameObject>());
        Kit.Run(g.root);
        // Touching the only flower, then following the butterfly for 15 frames, removes the
        // flower, makes the second stage current and hides the first.
        Touch(f, b);
        Follow(b.gameObject, 15);
        Assert.False(f.gameObject.activeSelf);
        Assert.Same(s2, Current(g));
        Assert.False(s1.gameObject.activeSelf);
        Follow(b.gameObject, 10);
        // The flowerless last stage needs only more following and frames before the repeat button
        // shows.
        Kit.Frames(12);
        Assert.True(Kit.RepeatShown(g));
    }

    [Fact]
    public void CityCar_CarDrivesOnlyWhileLookedAtAndCompletesStages()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<CityCarGameController, CityCarGameDifficultyDesc>();
        PoliceCarGameObject car = Kit.Widget<PoliceCarGameObject>(g.root);
        car.engineSound = "sfxEngine";
        Kit.Set(g.controller, "policeCar", car);
        Stage<CityCarGameStage>(g, 0);
        CityCarGameStage s2 = Stage<CityCarGameStage>(g, 2);
        Sprite street = new Sprite();
        Kit.Set(s2, "background", street);
        Kit.Run(g.root);
        // Five frames with no one looking leave the car at the origin.
        Kit.Frames(5);
        Assert.Equal(Vector3.zero, car.transform.position);
        // Followed for 15 frames, the car reaches the second stage. That stage's background goes
        // to the game GUI, and the car stands at height 2, where the stage's path starts.
        Follow(car.gameObject, 15);
        Assert.Same(s2, Current(g));
        Assert.Same(street, g.gui.backgroundObject.sprite);
        Assert.Equal(2f, car.transform.position.y);
    }

    [Fact]
    public void Cleaning_ItemsCarriedIntoTheContainerScoreAndCompleteTheStage()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<CleaningGameController, CleaningGameDifficultyDesc>();
        // Scoring on activation is off, so only deliveries to the container change the score.
        g.controller.increaseScoreOnObjectActivation = false;
        Kit.Set(g.difficulty.GetComponent<CleaningGameDifficultyDesc>(), "maxObjects", 2);
        CleaningGameStage s = Stage<CleaningGameStage>(g);
        s.itemsArea = s.gameObject.AddComponent<BoxCollider2D>();
        s.itemsArea.size = new Vector2(12, 6);
        CleaningContainerGameObject box = s.cleaningContainer = Kit.Widget<CleaningContainerGameObject>(s.gameObject);
        box.focusable = box.gameObject.AddComponent<Focusable>();
        box.particles = box.gameObject.AddComponent<ParticleSystem>();
        box.itemInContainerSound = "sfxDrop";
        for (int i = 0; i < 2; i++)
        {
            CleaningItemGameObject item = Kit.Widget<CleaningItemGameObject>(s.gameObject);
            item.gameObject.AddComponent<Focusable>();
            item.gameObject.AddComponent<SpriteRenderer>();
            s.stageCleaningItems.Add(item);
        }
        Kit.Run(g.root);
        CleaningItemGameObject a = s.stageCleaningItems[0], b = s.stageCleaningItems[1];
        Kit.Look(a.gameObject, 0.4f);
        Assert.False(b.GetComponent<Collider2D>().enabled);
        // Item a, looked at and touched to the container, scores 1 and is gone after 15 frames.
        // The second delivery is given 35 frames, by which the score is 2 and the repeat button
        // shows.
        Touch(a, box);
        Kit.Frames(15);
        Assert.Equal("1", Kit.Score(g));
        Assert.False(a.gameObject.activeSelf);
        Kit.Look(b.gameObject, 0.4f);
        Touch(b, box);
        Kit.Frames(35);
        Assert.Equal("2", Kit.Score(g));
        Assert.True(Kit.RepeatShown(g));
    }

    [Fact]
    public void Cocoons_CompletedRoundStartsAgainOnTheOtherSide()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<CocoonsGameController, CocoonsGameDifficultyDesc>();
        CocoonGameObject c = Kit.Finite<CocoonGameObject>(g);
        Kit.Run(g.root);
        // The cocoon starts at x -7.9. After a press and Finish, twelve frames start the next
        // round with it at 7.9, with no repeat button, and a press there scores 2.
        Assert.Equal(-7.9f, c.transform.localPosition.x);
        Kit.Press(c, 0.7f);
        Kit.Event(c, "Finish");
        Kit.Frames(12);
        Assert.Equal(7.9f, c.transform.localPosition.x);
        Assert.False(Kit.RepeatShown(g));
        Kit.Press(c, 0.7f);
        Assert.Equal("2", Kit.Score(g));
    }

    [Fact]
    public void Flowers_LookedAtFlowerScoresOnceUntilItsAnimationResetsIt()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<FlowersGameController, FlowersGameDifficultyDesc>();
        SpineGameObject flower = Kit.Widget<SpineGameObject>(g.root, "Flower");
        Kit.Run(g.root);
        // A 1 s look scores once. After the "Reset" event, a 0.2 s look scores again.
        Kit.Look(flower.gameObject, 1);
        Assert.Equal("1", Kit.Score(g));
        Kit.Event(flower, "Reset");
        Kit.Look(flower.gameObject, 0.2f);
        Assert.Equal("2", Kit.Score(g));
    }

    [Fact]
    public void FollowTheStars_StarsLookedAtInOrderCompleteTheStage()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<FollowTheStarsGameController, FollowTheStarsGameDifficultyDesc>();
        List<FollowTheStarsGameStage> stages = new List<FollowTheStarsGameStage>();
        // Two stages are built, with two star points and then one, each point added to the stage's
        // private starPoints list.
        foreach (int count in new[] { 2, 1 })
        {
            FollowTheStarsGameStage s = Stage<FollowTheStarsGameStage>(g);
            for (int i = 0; i < count; i++)
            {
                StarPointGameObject p = Kit.Widget<StarPointGameObject>(s.gameObject);
                p.particles = p.gameObject.AddComponent<ParticleSystem>();
                p.GetComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset("default", "star1", "star2");
                Kit.Get<List<StarPointGameObject>>(s, "starPoints").Add(p);
            }
            stages.Add(s);
        }
        Kit.Run(g.root);
        List<StarPointGameObject> points = Kit.Get<List<StarPointGameObject>>(stages[0], "starPoints");
        // Pressing the second point first scores nothing. Only in list order do both points score,
        // and 15 frames later the second stage is current.
        Kit.Press(points[1], 0.3f);
        Assert.Equal("0", Kit.Score(g));
        Kit.Press(points[0], 0.3f);
        Kit.Press(points[1], 0.3f);
        Assert.Equal("2", Kit.Score(g));
        Kit.Frames(15);
        Assert.Same(stages[1], Current(g));
    }

    [Fact]
    public void Gears_GearsFromThePoolCompleteTheRoundAndLightTheNeon()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<GearsGameController, GearsGameDifficultyDesc>();
        GearsGameController c = (GearsGameController)g.controller;
        c.gearsPoolingMixer = Kit.Mixer(g, Kit.Widget<GearGameObject>(null));
        c.neon = Kit.Add<NeonGameObject>(g.root);
        c.neon.GetComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset("default", "blue");
        Kit.Run(g.root);
        // After Run the game holds exactly one gear from the pool.
        GameObject gear = c.objects.Single();
        Kit.Press(gear.transform, 0.3f);
        Assert.Equal("1", Kit.Score(g));
        // Finishing the only gear lights the neon and shows the repeat button. Repeating turns the
        // neon off and brings the gear back active.
        Kit.Event(gear.transform, "Finish");
        Kit.Frames(12);
        Assert.True(c.neon.gameObject.activeSelf);
        Assert.True(Kit.RepeatShown(g));
        Kit.Press(g.hud.repeatButton);
        Assert.False(c.neon.gameObject.activeSelf);
        Assert.True(c.objects.Single().activeSelf);
    }

    [Fact]
    public void HungryFish_LookedAtFishShrinksScoresAndComesBackFromThePoolAtItsOwnScale()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<HungryFishGameController, HungryFishGameDifficultyDesc>();
        PoolingMixer m = Kit.Mixer(g, Kit.Widget<FishGameObject>(null));
        Kit.Run(g.root);
        GameObject fish = Spawned(m);
        Follow(fish, 8);
        Assert.Equal("1", Kit.Score(g));
        Assert.True(fish.transform.localScale.y < 1);
        Kit.Event(fish.transform, "Finish");
        Kit.Frames(1);
        Assert.False(fish.activeSelf);
        // After Kit.Away the same fish object comes back from the pool, and the score stays 1. Its
        // scale is reset by side: at x = 4 it is (-1,1,1), and at x = -4 it is (1,1,1).
        Kit.Away();
        Assert.Same(fish, Spawned(m));
        Assert.Equal(new Vector3(-Mathf.Sign(fish.transform.localPosition.x), 1, 1), fish.transform.localScale);
        Assert.Equal("1", Kit.Score(g));
    }

    [Fact]
    public void PooledObjects_ActivatedMonsterComesBackTakingTheGaze()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<MonstersGameController, MonstersGameDifficultyDesc>();
        MonsterGameObject pattern = Kit.Widget<MonsterGameObject>(null);
        // Spawned copies are read with GetComponent below, so the test can set HasGaze on them
        // directly.
        pattern.gameObject.AddComponent<GazeAwareComponent>();
        PoolingMixer m = Kit.Mixer(g, pattern);
        Kit.Run(g.root);
        // Each round gives the gaze for 3 frames, then Finish, and adds one point. The second
        // round shows that a monster back from the pool takes the gaze again.
        foreach (string score in new[] { "1", "2" })
        {
            GameObject monster = Spawned(m);
            monster.GetComponent<GazeAwareComponent>().HasGaze = true;
            Kit.Frames(3);
            monster.GetComponent<GazeAwareComponent>().HasGaze = false;
            Kit.Event(monster.transform, "Finish");
            Assert.Equal(score, Kit.Score(g));
        }
    }
}
