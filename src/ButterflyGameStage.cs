/*
 * Ties a butterfly stage to its path and flowers: Show resubscribes to the butterfly's finish
 * event and re-enables the butterfly and every flower, a finished butterfly reports stage
 * completion to the controller, and Hide drops the subscription.
 */
using UnityEngine;
using System.Collections.Generic;


/**
 * ButterflyGameStage.
 */
public class ButterflyGameStage : GameStage
{
	// Custom parameters
	[SerializeField] protected iTweenPath path;
    [SerializeField] protected List<FlowerGameObject> flowers;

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

        // reset listeners
        ButterflyGameController.GetInstance().GetButterfly().onFinished.RemoveListener(OnPathCompleted);
        // Removing first keeps a repeated Show from registering the handler twice, which would
        // report completion twice.
        ButterflyGameController.GetInstance().GetButterfly().onFinished.AddListener(OnPathCompleted);

        // restore from potential fall
        ButterflyGameController.GetInstance().GetButterfly().gameObject.SetActive(false);
        ButterflyGameController.GetInstance().GetButterfly().gameObject.SetActive(true);

        // restore flowers
        foreach (FlowerGameObject flower in flowers)
        {
            flower.gameObject.SetActive(false);
            // Toggling off and on re-runs each flower's OnEnable, which resets its animation and
            // brings back flowers hidden after being touched.
            flower.gameObject.SetActive(true);
        }
    }
    
    /**
     * Hide.
     */
    public override void Hide ()
    {
    	base.Hide();
    	
    	// remove listeners
    	ButterflyGameController.GetInstance().GetButterfly().onFinished.RemoveListener (OnPathCompleted);
    }

    /**
     * On path completed.
     */
    protected void OnPathCompleted ()
    {
        // delegate to game controller
        ButterflyGameController.GetInstance().OnStageCompleted();
    }
}
