/*
 * Runs a gears round. Setup returns all pooled gears, fills objects with the difficulty's maximum
 * count of gears before the base setup, and hides the neon sign; completing the round shows it.
 */
using UnityEngine;

public class GearsGameController : FiniteGameController {

    public NeonGameObject neon;

    public PoolingMixer gearsPoolingMixer;

    protected override void Setup () {
        gearsPoolingMixer.ReleaseAllObjects();
        objects.Clear();
        for (int i = 0; i < (int) GetDifficulty().GetMaxObjects(); i++) {
            objects.Add(gearsPoolingMixer.GetObject());
        }
        base.Setup();
        neon.Hide();
    }

    protected override void OnCompleted () {
        base.OnCompleted();
        neon.Show();
    }

	public static GearsGameController GetInstance () {
		return (GearsGameController) GameController.GetInstance();
	}

	public GearsGameDifficultyDesc GetDifficulty () {
		return (GearsGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
	}
}
