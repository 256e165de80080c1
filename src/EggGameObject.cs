/*
 * Gives each egg a different skin per setup by walking through a shuffled list of the skeleton's
 * skins, shuffling again once every skin has been used.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class EggGameObject : SpineGameObject
{
    protected List<Skin> skins;
    protected int currentSkinIndex;

    protected override void Awake()
    {
        base.Awake();

        skins = this.spineController.GetSkins(true);
        skins.Shuffle();
    }

    /// <summary>
    /// With three skins, setups use indices 0, 1 and 2 and then start a new shuffled round. The
    /// list needs at least one skin.
    /// </summary>
    protected override void Setup()
    {
        base.Setup();

        this.spineController.SetSkin(skins[currentSkinIndex]);
        currentSkinIndex++;
        if (currentSkinIndex >= skins.Count)
        {
            skins.Shuffle();
            currentSkinIndex = 0;
        }
    }
}
