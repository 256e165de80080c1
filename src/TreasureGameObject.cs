/*
 * Drives a treasure's Spine animation and particles. Open resets the skeleton, plays the one-shot
 * open animation and starts the particles. Disabling the object resets the skeleton again, so a
 * later Open starts over. The particles field must be assigned before Open.
 */
using Spine.Unity;
using Spine.Unity.Modules;

using UnityEngine;

public class TreasureGameObject : MonoBehaviour
{
    protected SpineController spineController;

    [SerializeField]
    protected ParticleSystem particles;

    #region UNITY_CALLBACKS
    private void Awake()
    {
        spineController = gameObject.GetComponent<SpineController>();
        if (spineController == null)
            spineController = gameObject.AddComponent<SpineController>();
    }

    public void OnDisable()
    {
        spineController.ResetSpine();
        spineController.SetAnimation(string.Empty, false);
    }
    #endregion

    #region PUBLIC
    public void Open()
    {
        spineController.ResetSpine();
        spineController.SetAnimation("open", false);

        particles.Play();
    }
    #endregion
}
