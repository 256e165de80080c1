/*
 * Typed front for the shared game controller singleton, exposing the astronaut scene object that
 * space objects fly toward and the astronaut difficulty settings.
 */
using UnityEngine;

/**
 * AstronautGameController.
 */
public class AstronautGameController : InfiniteGameController
{
	public GameObject astronaut;
	
    /**
     * Returns singleton.
     */
    public static new AstronautGameController GetInstance()
    {
    	// Throws InvalidCastException if the running controller is not this type.
    	return (AstronautGameController) GameController.GetInstance();
    }

    /**
     * Returns instance of the current difficulty.
     */
    public new AstronautGameDifficultyDesc GetDifficulty()
    {
    	return (AstronautGameDifficultyDesc) GameDifficultyController.GetInstance().GetDifficulty();
    }
       
    /**
     * Get astronaut.
     */
    public GameObject GetAstronaut()
    {
    	return astronaut;
    }
}
