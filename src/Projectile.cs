/*
 * Drives one shot spawned by Item.Action. SetItem must run before the first LateUpdate or
 * collision, because item is dereferenced there. Start aligns the sprite with the launch velocity,
 * and FixedUpdate samples heading and speed. Collisions damage limbs, break destroyable items,
 * deflect free throwables, and embed stuckable throwables in limbs or the arena. Projectiles that
 * are not stuckable end on their first collision. Resting or stuck projectiles get Janitor, and
 * off-screen ones without Janitor are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Item item;

    public Rigidbody2D rigidbody;
    private Collider2D collider;

    private SpriteRenderer[] spriteRenderers;

    [SerializeField]
    private float knockback;
    [SerializeField]
    private float stuckDepth;
    [SerializeField]
    private bool isStuckable;
    [SerializeField]
    private bool isDestroyable;
    private bool hasCollided;
    public bool hasReturned;

    private float speed;
    private Vector2 heading;

    [SerializeField]
    private AudioClip[] collisionSounds;
    [SerializeField]
    private AudioClip[] ricochetSounds;

    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        collider = GetComponent<Collider2D>();
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
        isDestroyable = GetComponent<Disassembler>();

        // Stops the projectile's own child colliders from colliding with each other.
        Collider2D[] projectileColliders = GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D projectileCollider1 in projectileColliders)
        {
            foreach (Collider2D projectileCollider2 in projectileColliders)
            {
                Physics2D.IgnoreCollision(projectileCollider1, projectileCollider2);
            }
        }
    }

    private void Start()
    {
        // Start runs after Action has set the velocity. A velocity of (-3, 0) gives 180°, and
        // adding 180 gives 360, so the sprite stays level and relies on the flipped x scale Action
        // applied.
        float angle = Mathf.Atan2(rigidbody.velocity.y, rigidbody.velocity.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rigidbody.velocity.x < 0 ? angle + 180 : angle, Vector3.forward);
    }

    private void OnBecameInvisible()
    {
        if (!GetComponent<Janitor>())
        {
            Destroy(gameObject);
        }
    }

    public void SetItem(Item item)
    {
        this.item = item;
    }

    private void FixedUpdate()
    {
        heading = rigidbody.velocity.normalized;
        speed = Mathf.Abs(rigidbody.velocity.magnitude);
    }

    private void LateUpdate()
    {
        // A free projectile that has come fully to rest is handed to Janitor.
        if (!transform.parent && speed == 0f && rigidbody.IsSleeping() && rigidbody.bodyType != RigidbodyType2D.Static && !GetComponent<Janitor>())
        {
            gameObject.AddComponent<Janitor>();
        }

        // A free throwable crawling at a speed in (0, 0.1] moves to the "Missed Projectile" layer
        // and uses discrete collision detection.
        if (item.isThrowable && !transform.parent && speed > 0f && speed <= .1f)
        {
            foreach (Transform transform in GetComponentsInChildren<Transform>(true))
            {
                transform.gameObject.layer = LayerMask.NameToLayer("Missed Projectile");
            }

            rigidbody.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // A throwable already stuck in something ignores further hits.
        if (item.isThrowable && transform.parent)
        {
            return;
        }

        // Any custom gravity scale the prefab flies with is reset to 1 after impact.
        if (rigidbody.gravityScale != 1f)
        {
            rigidbody.gravityScale = 1f;
        }

        if (collision.collider.tag == "Item")
        {
            // This local refers to the item that was hit, not this projectile's item field.
            // Destroyable items are dropped by their holder and then broken.
            Item item = collision.gameObject.GetComponent<Item>();

            if (item.isDestroyable)
            {
                item.character.DropItem(item);
                item.GetComponent<Disassembler>().Break();
            }
        }

        // Shots from non-throwables deflect free-flying throwables. Destroyable throwables break.
        // Others reverse once, guarded by hasReturned: scale, velocity and spin are negated, and
        // collisions with the thrower's limbs and held items are re-enabled so the throwable can
        // hit its thrower.
        if (!item.isThrowable)
        {
            if (collision.collider.tag == "Projectile" || collision.collider.tag == "Damager")
            {
                Projectile projectile = collision.gameObject.GetComponent<Projectile>();

                if (projectile.item.isThrowable && !projectile.transform.parent)
                {
                    if (projectile.item.isDestroyable)
                    {
                        projectile.GetComponent<Disassembler>().Break();
                    }
                    else
                    {
                        if (!projectile.hasReturned)
                        {
                            projectile.hasReturned = true;

                            ManagerAudio.instance.MakeSound(ricochetSounds, transform.position);

                            Vector3 localScale = collision.transform.localScale;
                            localScale.x *= -1;
                            collision.transform.localScale = localScale;

                            collision.rigidbody.angularVelocity *= -1;
                            collision.rigidbody.velocity *= -1;

                            Collider2D[] projectileColliders = projectile.GetComponentsInChildren<Collider2D>(true);
                            foreach (Collider2D projectileCollider in projectileColliders)
                            {
                                if (projectile.item.character)
                                {
                                    foreach (Limb activeLimb in projectile.item.character.activeLimbs)
                                    {
                                        Collider2D limbCollider = activeLimb.GetComponent<Collider2D>();
                                        Physics2D.IgnoreCollision(projectileCollider, limbCollider, false);
                                    }

                                    if (projectile.item.character.backArm.item)
                                    {
                                        Collider2D backHandItemCollider = projectile.item.character.backArm.item.GetComponent<Collider2D>();
                                        Physics2D.IgnoreCollision(projectileCollider, backHandItemCollider, false);
                                    }
                                    if (projectile.item.character.frontArm.item)
                                    {
                                        Collider2D frontHandItemCollider = projectile.item.character.frontArm.item.GetComponent<Collider2D>();
                                        Physics2D.IgnoreCollision(projectileCollider, frontHandItemCollider, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (collision.collider.tag == "Limb")
        {
            // Non-throwable shots deal 1 damage and push the limb along the projectile's heading.
            if (!item.isThrowable)
            {
                Limb limb = collision.gameObject.GetComponent<Limb>();
                limb.Damage(transform.position, 1f);
                collision.rigidbody.velocity += heading * ManagerSettings.projectilesKnockback;
            }
            else if (item.isThrowable && isStuckable && speed >= item.projectileVelocity / 2f && collision.otherCollider.tag == "Damager")
            {
                ManagerAudio.instance.MakeSound(collisionSounds, transform.position);

                Limb limb = collision.gameObject.GetComponent<Limb>();
                limb.Damage(transform.position, 1f);
                collision.rigidbody.velocity += heading * ManagerSettings.projectilesKnockback;

                foreach (Collider2D projectileCollider in GetComponentsInChildren<Collider2D>(true))
                {
                    projectileCollider.enabled = false;
                }

                rigidbody.bodyType = RigidbodyType2D.Static;

                // After parenting to the limb, the sprites are sorted one step above the limb's
                // Skin child if Skin draws above the limb, otherwise one step below it.
                transform.parent = collision.transform;
                if (Tools.FindByRoughName(transform.parent, "Skin"))
                {
                    Transform skin = Tools.FindByRoughName(transform.parent, "Skin");
                    foreach (SpriteRenderer graphic in GetComponentsInChildren<SpriteRenderer>())
                    {
                        if (skin.GetComponent<SpriteRenderer>().sortingOrder > transform.parent.GetComponent<SpriteRenderer>().sortingOrder)
                        {
                            graphic.sortingOrder = skin.GetComponent<SpriteRenderer>().sortingOrder + 1;
                        }
                        else
                        {
                            graphic.sortingOrder = skin.GetComponent<SpriteRenderer>().sortingOrder - 1;
                        }
                    }
                }
            }
            else if (item.isThrowable && !isStuckable)
            {
                Limb limb = collision.gameObject.GetComponent<Limb>();
                limb.Damage(transform.position, 1f);
                collision.rigidbody.velocity += heading * ManagerSettings.projectilesKnockback;
            }
            else if (item.isThrowable && isStuckable && collision.otherCollider.tag != "Damager" && !transform.parent)
            {
                foreach (Transform transform in GetComponentsInChildren<Transform>(true))
                {
                    transform.gameObject.layer = LayerMask.NameToLayer("Garbage");
                }

                if (!gameObject.GetComponent<Janitor>())
                {
                    gameObject.AddComponent<Janitor>();
                }
            }
        }

        // A Damager part that hits the arena embeds the projectile. Any part that hits it turns
        // the projectile into garbage handled by Janitor.
        if (collision.collider.tag == "Arena" && item.isThrowable && isStuckable)
        {
            if (collision.otherCollider.tag == "Damager")
            {
                foreach (Collider2D projectileCollider in GetComponentsInChildren<Collider2D>(true))
                {
                    projectileCollider.enabled = false;
                }

                rigidbody.bodyType = RigidbodyType2D.Static;
            }

            foreach (Transform transform in GetComponentsInChildren<Transform>(true))
            {
                transform.gameObject.layer = LayerMask.NameToLayer("Garbage");
            }

            if (!gameObject.GetComponent<Janitor>())
            {
                gameObject.AddComponent<Janitor>();
            }
        }

        // Runs after the damage above, so a projectile that is not stuckable still lands its hit
        // before breaking or being destroyed.
        if (!isStuckable)
        {
            if (isDestroyable)
            {
                GetComponent<Disassembler>().Break();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnDestroy()
    {
        // Only the root collider is removed from the owning item's list.
        item.allItemProjectilesColliders.Remove(collider);
    }
}
