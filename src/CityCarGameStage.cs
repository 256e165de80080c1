/*
 * Sets up a city car stage: Show swaps in the stage background, resubscribes to the police car's
 * finish event and re-enables the car, whose completion then reports stage completion to the
 * controller; Hide removes the subscription.
 */
using UnityEngine;

using UnityEngine.UI;

/**
 * CityCarGameStage.
 */
public class CityCarGameStage : GameStage
{
	// Custom parameters
	[SerializeField] protected iTweenPath path;
    [SerializeField] protected Sprite background;
    
    /**
     * Returns path.
     */
    public iTweenPath GetPath()
    {
    	return path;
    }

    /**
     * Show.
     */
    public override void Show ()
    {
    	base.Show();

		// change background
		GameGUIController.GetInstance ().backgroundObject.sprite = this.background;
    	
        // reset listeners
        CityCarGameController.GetInstance().GetPoliceCar().onFinished.RemoveListener(OnPathCompleted);
        // Removing before adding keeps repeated Show calls from stacking duplicate handlers.
        CityCarGameController.GetInstance().GetPoliceCar().onFinished.AddListener(OnPathCompleted);

        // restore from potential fall
        CityCarGameController.GetInstance().GetPoliceCar().gameObject.SetActive(false);
        // Disabling then enabling the car re-runs its OnDisable and OnEnable handlers.
        CityCarGameController.GetInstance().GetPoliceCar().gameObject.SetActive(true);
    }
    
    /**
     * Hide.
     */
    public override void Hide ()
    {
    	base.Hide();
    	
    	// remove listeners
    	CityCarGameController.GetInstance().GetPoliceCar().onFinished.RemoveListener (OnPathCompleted);
    }

    /**
     * On path completed.
     */
    protected void OnPathCompleted ()
    {
        // delegate to game controller
        CityCarGameController.GetInstance().OnStageCompleted();
    }
}
