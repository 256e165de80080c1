/*
 * A fish that spawns past one screen edge and swims across at the difficulty's velocity, moving
 * only while unpaused and idle. While focused it shrinks, activating once its vertical scale falls
 * below the death scale; past x ±12 it finishes.
 */
using UnityEngine;

public class FishGameObject : SpineGameObject {

    protected Vector3 velocity = Vector3.zero;

	protected override void Setup () {
        base.Setup();
        // Int Random.Range(-1, 1) returns -1 or 0, and Mathf.Sign maps 0 to 1, so side is -1 or 1.
        float side = Mathf.Sign(Random.Range(-1, 1));
        gameObject.transform.localPosition = new Vector3(side * 10f, Random.Range(-4f, 1.5f), Random.Range(-0.025f, -0.010f));
        // Scaling x by -side turns the fish toward the way it swims.
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * -side, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        velocity = new Vector3((float) HungryFishGameController.GetInstance().GetDifficulty().GetVelocity() * -side, 0f, 0f);
	}

	protected override void Update () {
        base.Update();
        if (GameController.GetInstance().IsPaused()) {
            return;
        }
        
        if (spineController.GetAnimation() != IdleAnimation) {
            return;
        }
        gameObject.transform.localPosition += velocity * Time.deltaTime;
        if (GetInputController().HasFocus()) {
            // Compounds each frame: speed 1 at 0.02 s per frame multiplies the scale by 0.98.
            gameObject.transform.localScale *= 1f - HungryFishGameController.GetInstance().GetDifficulty().GetScaleDownSpeed() * Time.deltaTime;
        }
        if (gameObject.transform.localScale.y < HungryFishGameController.GetInstance().GetDifficulty().GetDeathScale()) {
            OnActivate();
        }
        if (Mathf.Abs(gameObject.transform.localPosition.x) > 12f) {
            OnFinish();
        }
    }
}
