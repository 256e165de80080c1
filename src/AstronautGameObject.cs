using UnityEngine;

/**
 * AstronautGameObject.
 */
public class AstronautGameObject : MonoBehaviour
{
	// vale currente del blink
	private float blink = 0;

    protected SpineController spineController;

    // Use this for initialization
    void Start ()
    {
        // Added in Start, so Update must not run before Start has run.
        spineController = gameObject.AddComponent<SpineController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// does not update while game is paused
		if (GameController.GetInstance().IsPaused ())
			return;
		
		// blinking
		bool blinkState = false;
		if (blink > 0)
		{
			// With blink counting down from 1 s, blink*4 has four whole cycles, giving four red
			// flashes of 0.125 s.
			blinkState = ((blink*4) % 1) > 0.5f;
			blink -= Time.deltaTime;
		}
        // The red channel stays 1 either way; green and blue drop to 0.25 to tint the flash red.
        spineController.SetColor(1, blinkState ? 0.25f : 1, blinkState ? 0.25f : 1, 1);
    }
    
    // on trigger
    private void OnTriggerEnter2D(Collider2D other)
	{
		// only interact with space game objects
		if (other.gameObject.GetComponent<SpaceGameObject>() == null || other.gameObject.GetComponent<SpaceGameObject>().GetState() == AbstractGameObject.GameObjectState.Activated)
			return;
		
		// blink
		if (blink <= 0)
			blink = 1.0f;
		
		// dematerialize the space object
		other.gameObject.GetComponent<SpaceGameObject>().Invoke ("Dematerialize", 0.25f);
	}
}
