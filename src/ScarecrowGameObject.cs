/*
 * On each trigger contact, the scarecrow plays hurt, queues its looping idle and tells the crow
 * that hit it. Any collider entering must carry a CrowGameObject.
 */
using UnityEngine;
using Spine;

public class ScarecrowGameObject : MonoBehaviour
{
    protected SpineController spineController;

    #region UNITY_CALLBACKS
    private void Awake()
    {
        this.spineController = this.spineController ?? this.gameObject.AddComponent<SpineController>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        spineController.SetAnimation("hurt");
        spineController.AddAnimation("idle", true, 0f);
        other.gameObject.GetComponent<CrowGameObject>().OnScarecrowCollision();
    }
    #endregion
}
