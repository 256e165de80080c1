/*
 * Holds the HUD's pause and repeat buttons, score text and trophy for other scripts to use.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * GameGUIHUDOverlay.
 */
public class GameGUIHUDOverlay : GUIWidget
{
    // Automatically dependent objects
    public GUIButtonWidget pauseButton;
    public GUIButtonWidget repeatButton;
    public Text scoreText;
    public TrophyGameObject trophy;
}
