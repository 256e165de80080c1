/*
 * Serves as a SpineGameObject for stars and adds no behavior of its own.
 */
using UnityEngine;
using Spine;

public class StarGameObject : SpineGameObject
{
    #region SPINE_GAME_OBJECT
    #endregion
}
