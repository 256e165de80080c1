/*
 * Gives each sun an activation animation per setup, taking names in turn from a shuffled list and
 * shuffling again after all have been used. The default list holds only "effect1".
 */
using Spine.Unity;
using Spine;
using Spine.Unity.Modules;
using System.Collections.Generic;

using UnityEngine;


public class SunGameObject : SpineGameObject
{
    [SerializeField]
    protected List<string> activateAnimations = new List<string>(new[]{
        "effect1"
    });

    protected int currentActivateAnimationIndex;

    protected override void Awake()
    {
        base.Awake();

        activateAnimations.Shuffle();
    }

    protected override void Setup()
    {
        base.Setup();

        // The list must not be empty, since index 0 is read on the first setup.
        ActivateAnimation = activateAnimations[currentActivateAnimationIndex];
        currentActivateAnimationIndex++;
        if (currentActivateAnimationIndex >= activateAnimations.Count)
        {
            activateAnimations.Shuffle();
            currentActivateAnimationIndex = 0;
        }
    }
}
