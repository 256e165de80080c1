/*
 * Drives a door's Spine animation: the door returns to its idle pose every time it is enabled and
 * plays a one-shot fadeOut when Open is called.
 */
using Spine.Unity;
using Spine.Unity.Modules;

using UnityEngine;

public class DoorGameObject : MonoBehaviour
{
    protected SpineController spineController;

    #region UNITY_CALLBACKS
    private void Awake()
    {
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
    }

    /// <summary>
    /// Awake runs before OnEnable on the same object, so spineController is already set here, and
    /// each re-enable puts the door back to idle.
    /// </summary>
    public void OnEnable()
    {
        spineController.ResetSpine();
        spineController.SetAnimation("idle", false);
    }
    #endregion

    #region PUBLIC
    public void Open()
    {
        spineController.ResetSpine();
        spineController.SetAnimation("fadeOut", false);
    }
    #endregion
}
