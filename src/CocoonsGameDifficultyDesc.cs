/*
 * Difficulty settings for the cocoons game; adds nothing to the base type.
 */
using UnityEngine;
public class CocoonsGameDifficultyDesc : GameDifficultyDesc {

}
