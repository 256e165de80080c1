/*
 * Places the cocoon from the controller's side value: x becomes -7.9 times it, and the horizontal
 * scale equals it, which mirrors the sprite.
 */
using UnityEngine;

public class CocoonGameObject : SpineGameObject {
    protected override void Setup () {
        base.Setup ();
        gameObject.transform.localPosition = new Vector3(-7.9f * CocoonsGameController.GetInstance().GetCooconsSide(), gameObject.transform.localPosition.y, 0);
        gameObject.transform.localScale = new Vector3(CocoonsGameController.GetInstance().GetCooconsSide(), 1, 1);
    }
}
