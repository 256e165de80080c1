/*
 * Serves as a SpineGameObject for torches; TorchesGameStage counts their onFinished events.
 */
using UnityEngine;

public class TorchGameObject : SpineGameObject
{
}
