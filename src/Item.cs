/*
 * Runs a wieldable object that a Character holds or that lies loose in the scene. Action fires it:
 * it plays the action sound, and for non-throwables it ejects a casing. It then spawns
 * projectilesPerShot projectiles at the muzzle, sets up collision-ignore pairs so they pass
 * through the item, each other, the other hand's item and the owner, and aims them from the upper
 * arm toward the arm's IK target. SetOwnerAndSortingOrder reads backArm.item and frontArm.item, so
 * the item must already be assigned to an arm when it is called. Drop and MakeInactive release the
 * item to physics and hand it to Janitor for cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item : MonoBehaviour
{
    [HideInInspector]
    public Character character;

    [HideInInspector]
    public Transform muzzle;

    [HideInInspector]
    public Transform ejector;

    [HideInInspector]
    public Transform grip;

    /// <summary>
    /// Holds the colliders of this item's live projectiles. Action adds to it and
    /// Projectile.OnDestroy removes from it; Action pairs every entry with every other so that
    /// pellets from different shots also ignore each other.
    /// </summary>
    public List<Collider2D> allItemProjectilesColliders;

    [HideInInspector]
    public Rigidbody2D rigidbody;

    /// <summary>
    /// Gathered once in Awake, including colliders on inactive children, and reused by every ignore
    /// call.
    /// </summary>
    private Collider2D[] itemColliders;
    private SpriteRenderer spriteRenderer;

    public int projectilesPerShot;
    /// <summary>
    /// This is not an angle in degrees: it is a world-space vertical offset, drawn from
    /// ±spreadAngle and added to the aim point in Action.
    /// </summary>
    public float spreadAngle;
    public bool isWeapon;
    public bool isTwoHanded;
    public bool isAutomatic;
    public bool isThrowable;
    public bool isOneThrowThrowable;
    public bool isDestroyable;
    /// <summary>
    /// Latched by OnCollisionEnter2D on the first collision while unowned.
    /// </summary>
    private bool hasHitSurface;

    public GameObject projectilePrefab;
    public GameObject containerPrefab;

    public float projectileVelocity;
    [SerializeField]
    private float containerVelocity;
    [SerializeField]
    private float containerAngularVelocity;

    public float recoilForce;

    [SerializeField]
    private AudioClip actionSound;
    [SerializeField]
    private AudioClip misfireSound;
    [SerializeField]
    private AudioClip[] collisionSounds;

    private void Awake()
    {
        // When spawned under a parent such as a hand, the item snaps to the parent's origin.
        if (transform.parent)
        {
            transform.localPosition = Vector2.zero;
            transform.localRotation = Quaternion.identity;
        }

        // Find returns null for a missing child. Action dereferences muzzle, and ejector for
        // non-throwables, so weapons need children with these exact names.
        muzzle = transform.Find("Muzzle");
        ejector = transform.Find("Ejector");
        grip = transform.Find("Grip");
        rigidbody = GetComponent<Rigidbody2D>();
        itemColliders = GetComponentsInChildren<Collider2D>(true);
        spriteRenderer = GetComponent<SpriteRenderer>();
        // This is derived from whether a Disassembler component is present, so it overrides any
        // inspector value.
        isDestroyable = GetComponent<Disassembler>();
    }

    /// <summary>
    /// Runs each time the object is enabled. Awake has already filled itemColliders. When character
    /// is unset, nothing is ignored.
    /// </summary>
    private void OnEnable()
    {
        if (character && isThrowable)
        {
            foreach (Collider2D itemCollider in itemColliders)
            {
                foreach (Collider2D characterCollider in character.colliders)
                {
                    Physics2D.IgnoreCollision(itemCollider, characterCollider);
                }
            }
        }
    }

    /// <summary>
    /// Re-zeroing after animation and physics keeps a held item locked to its parent every frame.
    /// </summary>
    private void LateUpdate()
    {
        if (character)
        {
            transform.localPosition = Vector2.zero;
            transform.localRotation = Quaternion.identity;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Collisions while owned, and every collision after the first unowned one, are skipped.
        if (character || hasHitSurface)
        {
            return;
        }

        hasHitSurface = true;
    }

    public void SetOwnerAndSortingOrder(Character character)
    {
        this.character = character;

        // A two-handed item draws one step below the front hand. A one-handed item draws one step
        // above the back upper arm's second child if it is in the back arm, or one below the front
        // hand if it is in the front arm. If it is in neither arm, the sorting order is left
        // unchanged.
        if (isTwoHanded)
        {
            spriteRenderer.sortingOrder = this.character.frontHand.GetComponent<SpriteRenderer>().sortingOrder - 1;
        }
        else
        {
            if (this.character.backArm.item == this)
            {
                spriteRenderer.sortingOrder = this.character.backUpperArm.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder + 1;
            }
            if (this.character.frontArm.item == this)
            {
                spriteRenderer.sortingOrder = this.character.frontHand.GetComponent<SpriteRenderer>().sortingOrder - 1;
            }
        }

        if (!character.isPlayer)
        {
            spriteRenderer.sortingLayerName = "AI Limb";
        }

        // The sign multiplies the current x scale, so it assumes the item starts unflipped. With
        // hips x = -1, a scale of 1 becomes -1.
        transform.localScale = new Vector3(transform.localScale.x * Mathf.Sign(character.hips.localScale.x), transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Plays the action sound even when projectilesPerShot is 0, in which case no projectiles are
    /// spawned.
    /// </summary>
    public void Action()
    {
        ManagerAudio.instance.MakeSound(new AudioClip[] { actionSound }, transform.position);

        List<Collider2D> projectilesColliders = new List<Collider2D>();

        // Only non-throwables eject a casing. containerPrefab needs a SpriteRenderer and a
        // Rigidbody2D.
        if (!isThrowable)
        {
            if (ManagerSettings.isShakingEnabled)
            {
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake(0);
            }

            GameObject container = Instantiate(containerPrefab, ejector.transform.position, ejector.transform.rotation);
            // Janitor later freezes the casing and greys it out.
            container.AddComponent<Janitor>();

            Collider2D[] containerColliders = container.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D containerCollider in containerColliders)
            {
                foreach (Collider2D itemCollider in itemColliders)
                {
                    Physics2D.IgnoreCollision(containerCollider, itemCollider);
                }
            }

            SpriteRenderer containerSpriteRenderer = container.GetComponent<SpriteRenderer>();
            containerSpriteRenderer.color = spriteRenderer.color;

            Vector3 containerScale = container.transform.localScale;
            // Mirrors the casing to match the item's world facing.
            containerScale.x *= Mathf.Sign(transform.lossyScale.x);
            container.transform.localScale = containerScale;

            Rigidbody2D containerRigidbody = container.GetComponent<Rigidbody2D>();
            // The x velocity lies in [-v, v] and the y velocity in [v/4, v]. For example,
            // containerVelocity 4 gives x in [-4, 4] and y in [1, 4], so the casing always pops
            // upward.
            Vector2 containerVelocity = new Vector2(Random.Range(-this.containerVelocity, this.containerVelocity), Random.Range(this.containerVelocity / 4f, this.containerVelocity));
            containerRigidbody.velocity += containerVelocity;
            float containerAngularVelocity = Random.Range(-this.containerAngularVelocity, this.containerAngularVelocity);
            containerRigidbody.angularVelocity += containerAngularVelocity;
        }

        for (int i = 0; i < projectilesPerShot; i++)
        {
            GameObject projectile = Instantiate(projectilePrefab, muzzle.transform.position, muzzle.transform.rotation);

            Vector3 projectileScale = projectile.transform.localScale;
            projectileScale.x *= Mathf.Sign(transform.lossyScale.x);
            projectile.transform.localScale = projectileScale;

            Projectile projectileComponent = projectile.GetComponent<Projectile>();
            projectileComponent.SetItem(this);

            // This shot's colliders are recorded both per shot and in the item-wide list used
            // below.
            Collider2D[] iProjectileColliders = projectile.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D iProjectileCollider in iProjectileColliders)
            {
                projectilesColliders.Add(iProjectileCollider);
                allItemProjectilesColliders.Add(iProjectileCollider);
            }

            foreach (Collider2D iProjectileCollider in iProjectileColliders)
            {
                foreach (Collider2D itemCollider in itemColliders)
                {
                    Physics2D.IgnoreCollision(iProjectileCollider, itemCollider);
                }
            }

            // Re-pairs every live projectile collider of this item, including colliders from
            // earlier shots. The work grows with the square of the list size: 5 live colliders
            // give 25 calls for each spawned projectile.
            foreach (Collider2D oProjectileCollider in allItemProjectilesColliders)
            {
                foreach (Collider2D itemProjectileCollider in allItemProjectilesColliders)
                {
                    Physics2D.IgnoreCollision(oProjectileCollider, itemProjectileCollider);
                }
            }

            foreach (Collider2D oProjectileCollider in projectilesColliders)
            {
                foreach (Collider2D itemProjectileCollider in projectilesColliders)
                {
                    Physics2D.IgnoreCollision(oProjectileCollider, itemProjectileCollider);
                }
            }

            // When dual-wielding, projectiles from one hand pass through the item in the other
            // hand.
            if (character && character.backArm.item == this && character.frontArm.item)
            {
                foreach (Collider2D projectileCollider in iProjectileColliders)
                {
                    foreach (Collider2D itemCollider in character.frontArm.item.itemColliders)
                    {
                        Physics2D.IgnoreCollision(projectileCollider, itemCollider);
                    }
                }
            }

            if (character && character.frontArm.item == this && character.backArm.item)
            {
                foreach (Collider2D projectileCollider in iProjectileColliders)
                {
                    foreach (Collider2D itemCollider in character.backArm.item.itemColliders)
                    {
                        Physics2D.IgnoreCollision(projectileCollider, itemCollider);
                    }
                }
            }

            // Projectiles never hit their own owner's body colliders.
            if (character)
            {
                foreach (Collider2D projectileCollider in iProjectileColliders)
                {
                    foreach (Collider2D characterCollider in character.colliders)
                    {
                        Physics2D.IgnoreCollision(projectileCollider, characterCollider);
                    }
                }
            }

            // The direction runs from the upper arm to the IK target, with the target shifted by a
            // random vertical offset. For example, upper arm (0,0), IK (2,0), offset 0.5 and
            // projectileVelocity 20 give (2,0.5)/2.06 × 20 ≈ (19.4, 4.85). This is added to the
            // prefab's own velocity. If the item is in neither arm, no velocity is added.
            if (character)
            {
                if (character.backArm.item == this)
                {
                    projectileComponent.rigidbody.velocity += (Vector2)(character.backArm.ik.position + new Vector3(0f, Random.Range(-spreadAngle, spreadAngle)) - character.backUpperArm.position).normalized * projectileVelocity;
                }
                if (character.frontArm.item == this)
                {
                    projectileComponent.rigidbody.velocity += (Vector2)(character.frontArm.ik.position + new Vector3(0f, Random.Range(-spreadAngle, spreadAngle)) - character.frontUpperArm.position).normalized * projectileVelocity;
                }
            }

            if (isThrowable)
            {
                // Throwables spin at 750–3500 degrees per second, against the sign of the hips'
                // facing. This line dereferences character, so a throwable needs an owner.
                projectileComponent.rigidbody.angularVelocity += Random.Range(750f, 3500f) * -Mathf.Sign(character.hips.localScale.x);
            }

            // The thrown object is the projectile, so the held item hides itself. One-throw items
            // are first dropped by their owner.
            if (isThrowable)
            {
                if (isOneThrowThrowable)
                {
                    character.DropItem(this);
                }

                gameObject.SetActive(false);
            }
        }

        // Firing an unowned item kicks it backward along its negative local x axis.
        if (!character)
        {
            rigidbody.velocity += (Vector2)(-transform.right) * ManagerSettings.noOwnerItemShootSelfKnockBackForce;
        }
    }

    public void Drop()
    {
        // Switches to the inactive layer and attaches Janitor before detaching.
        MakeInactive();

        character = null;

        transform.parent = null;

        // The int overload of Random.Range excludes its maximum, so x is a whole number from -5 to
        // 4 and spin is from -2500 to 2499. The y value uses the float overload.
        int velocity = 5;
        Vector2 dropVelocity = new Vector2(Random.Range(-velocity, velocity), Random.Range(0f, velocity));

        int angularVelocity = 2500;
        int dropAngularVelocity = Random.Range(-angularVelocity, angularVelocity);

        // Switches back to a dynamic body so the thrown velocity takes effect.
        rigidbody.isKinematic = false;
        rigidbody.velocity += dropVelocity;
        rigidbody.angularVelocity += dropAngularVelocity;
    }

    public void MakeInactive()
    {
        gameObject.layer = LayerMask.NameToLayer("Inactive Item");

        // The check keeps Janitor from being added twice when the item is dropped again.
        if (!gameObject.GetComponent<Janitor>())
        {
            gameObject.AddComponent<Janitor>();
        }
    }
}
