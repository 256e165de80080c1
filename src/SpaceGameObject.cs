/*
 * Space object that on each setup starts at (11, 0) rotated by a random angle, then flies in a
 * straight line at the difficulty speed toward a point 1.5 units above the astronaut.
 * Dematerialize, only while it is activable, disables input and fades alpha; leaving the ±11.5 box
 * or fading out calls OnFinish.
 */
using UnityEngine;

/**
 * SpaceGameObject.
 */
public class SpaceGameObject : SpineGameObject
{
	// direction vector && current speed
	private Vector2 dirVector;
	private float speed;

    // Is dematerializing
    private bool isDematerializing = false;

    // Custom parameters
    public bool rotatable = true;

	// setup
	protected override void Setup ()
	{
		base.Setup();

        // set alpha
        spineController.SetAlpha(1);
        isDematerializing = false;

        // speed
        speed = (float) AstronautGameController.GetInstance().GetDifficulty().GetVelocity();

		// init angle
		float angle;
		do
		{
			// Integer angles from -15 to 194, redrawn when strictly between 135 and 170, so
			// 136..169 never occur.
			angle = Random.Range (-15, 195);
		}	while (angle > 135 && angle < 170);

		// init object at the proper distance
		Vector2 startPosition = new Vector2 (11, 0).Rotate (angle);
		this.gameObject.transform.position = new Vector3(startPosition.x, startPosition.y, 0);
		
        // rotation
        if (rotatable)
            this.gameObject.transform.eulerAngles = new Vector3(0, 0, angle);

		// calculate direction vector
		GameObject target = AstronautGameController.GetInstance().GetAstronaut();
		Vector2 endPosition = new Vector2(target.transform.position.x, target.transform.position.y + 1.5f);
		this.dirVector = endPosition - startPosition;
		// Normalized so speed alone sets units per second.
		this.dirVector.Normalize ();
	}
	
	// update
	protected override void Update ()
	{
        base.Update();

        // do not update while game is paused
        if (AstronautGameController.GetInstance().IsPaused ())
			return;
		
		// apply movement
		Vector2 newPosition = new Vector2 (this.gameObject.transform.position.x, this.gameObject.transform.position.y);
		newPosition += this.dirVector * Time.deltaTime * speed;
        this.gameObject.transform.position = new Vector3(newPosition.x, newPosition.y, 0);

        // handle dematerializing
        if (isDematerializing)
        {
            // Fades 0.8 alpha per second, so from 1 it reaches the 0.01 cutoff in about 1.24 s.
            spineController.SetAlpha(spineController.GetAlpha() - 0.8f * Time.deltaTime);
        }

        // check if wandered off screen
        if (Mathf.Abs(this.gameObject.transform.position.x) > 11.5f || Mathf.Abs (this.gameObject.transform.position.y) > 11.5f || spineController.GetAlpha() < 0.01f)
			 OnFinish();      
    }

    // dematerialize
    public void Dematerialize()
    {
        // Ignores the call in any state other than Activable, so a delayed call from the
        // astronaut's trigger does nothing once the state has moved on.
        if (this.state != GameObjectState.Activable)
            return;

        inputController.Disable();
        isDematerializing = true;
    }
}
