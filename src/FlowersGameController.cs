/*
 * Controller for the flowers game; adds nothing to GameController.
 */
using UnityEngine;
public class FlowersGameController : GameController {

}
