/*
 * Spawns pooled objects while the game is not paused, up to the current difficulty's maximum, and
 * returns each finished object to the pool. Setup runs on every difficulty change and releases all
 * pooled objects.
 */
using UnityEngine;

public class InfiniteGameController : GameController {

  public PoolingMixer poolingMixer;

  public static InfiniteGameController GetInstance () {
		return GameObject.FindGameObjectWithTag("GameController").GetComponent<InfiniteGameController>();
	}

	protected override void Setup () {
    base.Setup();

    this.poolingMixer.ReleaseAllObjects();
	}

	public virtual void Update () {
    if (IsPaused()) {
      return;
    }

    // IsInvoking allows only one pending spawn, so objects appear at most once per creation delay;
    // a spawn already scheduled still fires after Pause.
    if (this.poolingMixer.CountActiveObjects() < GetDifficulty().GetMaxObjects() && !IsInvoking("CreateObject")) {
      Invoke("CreateObject", GetDifficulty().GetObjectCreationDelay());
    }
  }

  protected virtual void CreateObject () {
    this.poolingMixer.GetObject();
  }

  public override void OnObjectFinished (GameObject gameObject) {
    base.OnObjectFinished(gameObject);
    this.poolingMixer.ReleaseObject(gameObject);
  }
  
  public new InfiniteGameDifficultyDesc GetDifficulty () {
    return (InfiniteGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
  }

}
