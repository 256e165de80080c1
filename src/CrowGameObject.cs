/*
 * Moves a crow in a straight line from a random point 10 units from the origin toward a spot 1.5
 * units above the target. When activated, it flies back out at a fixed speed. A scarecrow
 * collision plays an attack and starts a fade 0.4 seconds later. The crow calls OnFinish once it
 * leaves the ±11 square or its alpha drops below 0.01. Speed comes from the scarecrow difficulty,
 * and a paused game freezes movement.
 */
using UnityEngine;
using Spine;

public class CrowGameObject : SpineGameObject
{
    public GameObject target;

    /// <summary>
    /// Unit vector of travel, reversed on activation.
    /// </summary>
    private Vector2 dirVector;
    private float speed;
    protected bool isDying;

    #region ABSTRACT_GAME_OBJECT
    protected override void Setup()
    {
        base.Setup();

        isDying = false;
        speed = (float)ScarecrowGameController.GetInstance().GetDifficulty().GetVelocity();
        spineController.SetAlpha(1);

        // The int overload draws whole angles from 30 to 189, and 136 to 169 are drawn again, so
        // spawns fall in 30..135 or 170..189.
        float angle;
        do
        {
            angle = Random.Range(30, 190);
        } while (angle > 135 && angle < 170);

        // Rotating (10, 0) places the spawn 10 units from the origin, inside the ±11 bounds
        // checked in Update, so a new crow starts inside the play area.
        Vector2 position = Vector2Extension.Rotate(new Vector2(10f, 0f), angle);
        gameObject.transform.position = new Vector3(position.x, position.y, 0f);

        Vector2 targetPosition = new Vector2(target.transform.position.x, target.transform.position.y + 1.5f);
        dirVector = targetPosition - position;
        dirVector.Normalize();

        // Mathf.Sign returns 1 for zero, so the sprite is mirrored only when the crow heads toward
        // negative x.
        Vector3 s = gameObject.transform.localScale;
        float k = Mathf.Sign(dirVector.x);
        gameObject.transform.localScale = new Vector3(k * s.x, s.y, s.z);
    }

    protected override void Update()
    {
        base.Update();

        if (GameController.GetInstance().IsPaused())
            return;

        Vector2 position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        position += dirVector * Time.deltaTime * speed;
        gameObject.transform.position = new Vector3(position.x, position.y, 0);

        // Alpha falls by Time.deltaTime per frame, so starting from 1 the fade takes about one
        // second to pass the 0.01 threshold that ends the crow.
        if (isDying)
        {
            spineController.SetAlpha(spineController.GetAlpha() - Time.deltaTime);
        }

        // fail test
        if (Mathf.Abs(gameObject.transform.position.x) > 11f || Mathf.Abs(gameObject.transform.position.y) > 11f || spineController.GetAlpha() < 0.01f)
        {
            OnFinish();
        }
    }

    /// <summary>
    /// Reverses the approach direction and sets speed 5, so the crow retreats along its incoming
    /// line until it crosses the ±11 bounds.
    /// </summary>
    protected override void OnActivate()
    {
        base.OnActivate();

        PlaySound("sfxCrow");
        spineController.SetAnimation("escape", true);
        dirVector = -1f * dirVector;
        speed = 5f;
    }
    #endregion

    #region PUBLIC
    /// <summary>
    /// Input is disabled at once, and the fly loop is queued behind the attack. The fade begins 0.4
    /// seconds later through the Die call.
    /// </summary>
    public void OnScarecrowCollision()
    {
        PlaySound("sfxCrow");
        spineController.SetAnimation("attack");
        spineController.AddAnimation("fly", true, 0f);
        Invoke("Die", .4f);
        inputController.Disable();
    }

    public bool IsDying()
    {
        return isDying;
    }
    #endregion

    #region HELPERS
    private void Die()
    {
        isDying = true;
    }
    #endregion
}
