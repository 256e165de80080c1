/*
 * Checks gaze-driven behaviour on bare objects: focus messages from ObjectInputController, repeats
 * of GUIButtonWidget, one-time activation of a game object, and PathFollowing laps under pause.
 * Each test starts the program, builds objects under a root, runs the root, and looks at objects
 * for set times. Listeners or the Probe keep counters that the asserts compare.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameObjectTests
{
    /// <summary>
    /// Counts the focus messages that its object receives.
    /// </summary>
    class Probe : MonoBehaviour
    {
        public int focus, kept;
        void OnFocus() => focus++;
        void OnFocusKept() => kept++;
    }

    [Fact]
    public void ObjectInput_FiresOncePerArmingAndHonoursResetAndDisable()
    {
        Kit.StartUp();
        GameObject root = Kit.Scene();
        Probe p = Kit.Widget<Probe>(root);
        ObjectInputController input = p.gameObject.AddComponent<ObjectInputController>();
        Kit.Run(root);
        // With a 0.5 s focus time, two seconds of looking give one of each message, not one per
        // half second.
        input.SetFocusTime(0.5f);
        Kit.Look(p.gameObject, 2f);
        Assert.Equal((1, 1), (p.focus, p.kept));
        // While disabled and reset without enabling, the controller sends nothing during a further
        // second of looking. ResetAndEnable arms it again, so 0.7 s, past the focus time, brings
        // both counts to 2.
        input.Disable();
        input.Reset(false);
        Kit.Look(p.gameObject, 1f);
        Assert.Equal(1, p.kept);
        input.ResetAndEnable();
        Kit.Look(p.gameObject, 0.7f);
        Assert.Equal((2, 2), (p.focus, p.kept));
    }

    [Fact]
    public void Buttons_OnlyRepeatableOnesActivateAgainUnderContinuedFocus()
    {
        Kit.StartUp();
        GameObject root = Kit.Scene();
        GUIButtonWidget once = Kit.Button(root), again = Kit.Button(root);
        // Both buttons get 2.5 s of looking, but only the repeatable one fires a second time.
        again.repeatable = true;
        int onceCount = 0, againCount = 0;
        once.OnChange.AddListener(() => onceCount++);
        again.OnChange.AddListener(() => againCount++);
        Kit.Run(root);
        Kit.Look(once.gameObject, 2.5f);
        Kit.Look(again.gameObject, 2.5f);
        Assert.Equal((1, 2), (onceCount, againCount));
    }

    [Fact]
    public void GameObject_ActsOncePerSetup()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<StarsGameController, StarsGameDifficultyDesc>();
        AbstractGameObject o = Kit.Finite<AbstractGameObject>(g);
        int activated = 0, finished = 0;
        o.onActivated.AddListener(() => activated++);
        o.onFinished.AddListener(() => finished++);
        Kit.Run(g.root);
        Kit.Look(o.gameObject, 0.6f);
        // However often OnActivate and OnFinish arrive, in any order, the object is activated and
        // finished once each. The score is 1 and the tag ends as Finish.
        o.SendMessage("OnActivate");
        o.SendMessage("OnFinish");
        o.SendMessage("OnFinish");
        o.SendMessage("OnActivate");
        Assert.Equal((1, 1, "1", "Finish"), (activated, finished, Kit.Score(g), o.tag));
    }

    [Fact]
    public void PathFollowing_CountsLapsDownAndHoldsStillWhilePaused()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<StarsGameController, StarsGameDifficultyDesc>();
        PathFollowing f = Kit.Go("Mover", g.root).AddComponent<PathFollowing>();
        iTweenPath path = f.gameObject.AddComponent<iTweenPath>();
        path.nodes.AddRange(new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(1, 1, 0) });
        var log = new List<string>();
        // The listener reads lapsToGo when the event fires, so two laps log "lap1", then "lap0",
        // then "path".
        f.onLapCompleted.AddListener(() => log.Add("lap" + f.lapsToGo));
        f.onPathCompleted.AddListener(() => log.Add("path"));
        Kit.Run(g.root);
        f.SetPath(path, true, 2);
        f.acceleration = 100;
        f.requestedSpeed = 5;
        // Paused before any frame runs, the follower stays on the first node for ten frames. After
        // Resume, twenty frames finish both laps and leave it on the last node.
        g.controller.Pause();
        Kit.Frames(10);
        Assert.Equal(Vector3.zero, f.transform.position);
        g.controller.Resume();
        Kit.Frames(20);
        Assert.Equal(new[] { "lap1", "lap0", "path" }, log);
        Assert.Equal(new Vector3(1, 1, 0), f.transform.position);
    }
}
