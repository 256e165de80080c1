/*
 * Shows a neon sign with a different skin each time. Awake shuffles the spine skins; Show
 * activates the object, applies the next skin, plays its animation and sound, and after the last
 * skin reshuffles and starts over. Hide deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class NeonGameObject : MonoBehaviour {

    protected SpineController spineController;
    protected int currentSkinIndex = 0;

    protected List<Skin> skins;

    void Awake () {
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
        skins = spineController.GetSkins(true);
        skins.Shuffle();
    }

    public void Show () {
        gameObject.SetActive(true);
        spineController.SetSkin(skins[currentSkinIndex]);
        currentSkinIndex++;
        if (currentSkinIndex >= skins.Count) {
            skins.Shuffle();
            currentSkinIndex = 0;
        }

        spineController.SetAnimation("animation", false, false);

        SoundController.GetInstance().PlayGameObjectSound(gameObject, "sfxNeon");
    }

    public void Hide () {
        gameObject.SetActive(false);
    }
}
