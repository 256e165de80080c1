/*
 * Places each bomb at a random local position in x -7..7, y -5..1.5 on setup, redrawing any point
 * with x < -4.7 and y > 0.8.
 */
using UnityEngine;

/**
 * BombGameObject.
 */
public class BombGameObject : SpineGameObject
{
	// setup
	protected override void Setup ()
	{
		base.Setup();
		
        do
        {
            // random position
            this.gameObject.transform.localPosition = new Vector3(Random.Range(-7f, 7), Random.Range(-5f, 1.5f), 0);
        }
        while (this.gameObject.transform.localPosition.x < -4.7f && this.gameObject.transform.localPosition.y > 0.8f);
    }
}
