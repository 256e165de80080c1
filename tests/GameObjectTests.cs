using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameObjectTests
{
    class Probe : MonoBehaviour
    {
        public int focus, kept;
        void OnFocus() => focus++;
        void OnFocusKept() => kept++;
    }

    static void Away() => EngineHost.MousePosition = new Vector3(-1e6f, -1e6f, 0);

    [Fact]
    public void ObjectInput_FiresOncePerArmingAndHonoursResetAndDisable()
    {
        Kit.StartUp();
        GameObject root = Kit.Scene();
        Probe p = Kit.Widget<Probe>(root);
        ObjectInputController input = p.gameObject.AddComponent<ObjectInputController>();
        Kit.Run(root);
        input.SetFocusTime(0.5f);
        Kit.Look(p.gameObject, 2f);
        Assert.Equal((1, 1), (p.focus, p.kept));
        input.Reset(true);
        Kit.Look(p.gameObject, 1f);
        Assert.Equal(1, p.kept);
        Away();
        Kit.Frames(1);
        Kit.Look(p.gameObject, 0.7f);
        Assert.Equal((2, 2), (p.focus, p.kept));
        input.Reset(false);
        input.SendMessage("Focus");
        Kit.Look(p.gameObject, 0.7f);
        Assert.Equal((3, 3), (p.focus, p.kept));
        input.Disable();
        input.Reset(false);
        Kit.Look(p.gameObject, 1f);
        Assert.Equal(3, p.kept);
        input.ResetAndEnable();
        Kit.Look(p.gameObject, 0.7f);
        Assert.Equal(4, p.kept);
    }

    [Fact]
    public void Buttons_OnlyRepeatableOnesActivateAgainUnderContinuedFocus()
    {
        Kit.StartUp();
        GameObject root = Kit.Scene();
        GUIButtonWidget once = Kit.Button(root), again = Kit.Button(root);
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
    public void GameObject_ActsOncePerSetupAndRepeatRestoresIt()
    {
        Kit.StartUp();
        GameScene g = Kit.Game<StarsGameController, StarsGameDifficultyDesc>();
        AbstractGameObject o = Kit.Widget<AbstractGameObject>(g.root);
        o.tag = "Target";
        ((FiniteGameController)g.controller).objects.Add(o.gameObject);
        int activated = 0, finished = 0;
        o.onActivated.AddListener(() => activated++);
        o.onFinished.AddListener(() => finished++);
        Kit.Run(g.root);
        Kit.Look(o.gameObject, 0.6f);
        o.SendMessage("OnActivate");
        o.SendMessage("OnFinish");
        o.SendMessage("OnFinish");
        o.SendMessage("OnActivate");
        Assert.Equal((1, 1, "1", "Finish"), (activated, finished, g.hud.scoreText.text, o.tag));
        Kit.Frames(20);
        Kit.Press(g.hud.repeatButton);
        Assert.Equal(("Target", AbstractGameObject.GameObjectState.Ready), (o.tag, o.GetState()));
        Kit.Look(o.gameObject, 0.6f);
        Assert.Equal((2, "2"), (activated, g.hud.scoreText.text));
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
        f.onLapCompleted.AddListener(() => log.Add("lap" + f.lapsToGo));
        f.onPathCompleted.AddListener(() => log.Add("path"));
        Kit.Run(g.root);
        f.SetPath(path, true, 2);
        f.acceleration = 100;
        f.requestedSpeed = 5;
        g.controller.Pause();
        Kit.Frames(10);
        Assert.Equal(Vector3.zero, f.transform.position);
        g.controller.Resume();
        Kit.Frames(20);
        Assert.Equal(new[] { "lap1", "lap0", "path" }, log);
        Assert.Equal(new Vector3(1, 1, 0), f.transform.position);
    }

    [Fact]
    public void RangesAndListHelpers_DrawWithinBoundsAndKeepElements()
    {
        Kit.StartUp();
        IEnumerable<int> draws = Enumerable.Range(0, 200).Select(_ => (int)new GameDifficultyDesc.IntRange(1, 3));
        Assert.Equal(new[] { 1, 2, 3 }, draws.Distinct().OrderBy(i => i));
        Assert.All(Enumerable.Range(0, 200), _ => Assert.InRange((float)new GameDifficultyDesc.FloatRange(1, 2.5f), 1f, 2.5f));
        List<int> list = Enumerable.Range(0, 20).ToList();
        list.Shuffle();
        Assert.NotEqual(Enumerable.Range(0, 20), list);
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
        List<int> picks = Enumerable.Range(0, 50).Select(_ => list.FindRandom(i => i % 5 == 0)).ToList();
        Assert.All(picks, i => Assert.Equal(0, i % 5));
        Assert.True(picks.Distinct().Count() > 1);
    }
}
