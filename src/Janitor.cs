/*
 * Retires settled debris such as casings, dropped items and spent projectiles. Once an unparented
 * body's sampled speed stays below 0.1 for garbageLifetime seconds, it becomes Static, its
 * colliders are disabled, its sprite fades to gray over one second, and the object is marked
 * static. In scene index 1, it is destroyed as soon as it leaves every camera's view.
 */
using UnityEngine;

public class Janitor : MonoBehaviour
{
    private Rigidbody2D rigidbody;
    private Collider2D[] colliders;
    private SpriteRenderer spriteRenderer;

    private Color initialSpriteColor;

    private float speed;
    private float idleTimer;
    private float colorLerpTimer;

    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        colliders = GetComponentsInChildren<Collider2D>(true);
        spriteRenderer = GetComponent<SpriteRenderer>();

        // Janitor is usually added at runtime, so this captures the sprite color at that moment as
        // the start of the fade.
        initialSpriteColor = spriteRenderer.color;

        spriteRenderer.sortingLayerName = "Garbage";
    }

    private void OnBecameInvisible()
    {
        if (ManagerScene.instance.currentSceneIndex == 1)
        {
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        speed = rigidbody.velocity.magnitude;
    }

    private void Update()
    {
        // Parented objects, such as held items and stuck projectiles, never age.
        if (transform.parent)
        {
            return;
        }

        if (rigidbody.bodyType != RigidbodyType2D.Static)
        {
            // With garbageLifetime 3, the body must stay below 0.1 for 3 continuous seconds. Any
            // frame at or above 0.1 resets the timer.
            if (speed < .1f)
            {
                if (idleTimer < ManagerSettings.garbageLifetime)
                {
                    idleTimer += Time.deltaTime;
                }
                else
                {
                    rigidbody.bodyType = RigidbodyType2D.Static;
                    foreach (Collider2D collider in colliders)
                    {
                        collider.enabled = false;
                    }
                }
            }
            else
            {
                idleTimer = 0f;
            }
        }
        else
        {
            if (colorLerpTimer < 1f)
            {
                colorLerpTimer += Time.deltaTime;
                // The timer is the lerp factor: after 0.5 s the sprite is halfway to gray, and at
                // 1 s it is fully gray.
                spriteRenderer.color = Color.Lerp(initialSpriteColor, Color.gray, colorLerpTimer);
            }
            else if (!gameObject.isStatic)
            {
                spriteRenderer.sortingLayerName = "Garbage";
                gameObject.isStatic = true;
            }
        }
    }
}
