/*
 * A gear placed at random within x ±7 and y ±3 that plays a sound when activated and keeps turning
 * once activated or finished.
 */
using UnityEngine;

public class GearGameObject : SpineGameObject {

    public float rotationSpeed = 5f;

    protected override void Setup () {
        base.Setup ();
        gameObject.transform.localPosition = new Vector3(Random.Range(-7f, 7f), Random.Range(-3f, 3f), 0);
        
    }

    protected override void OnActivate () {
        base.OnActivate();
        SoundController.GetInstance().PlayGameObjectSound(gameObject, "sfxGear");
    }

    protected override void Update () {
        base.Update();
        if (state == AbstractGameObject.GameObjectState.Activated || state == AbstractGameObject.GameObjectState.Finished) {
            // Turns rotationSpeed degrees every frame, so its speed depends on frame rate.
            gameObject.transform.Rotate(0, 0, rotationSpeed);
        }
    }
}
