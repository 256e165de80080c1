using UnityEngine;

/**
 * BalloonGameObject.
 */
public class BalloonGameObject : SpineGameObject
{
    
}
