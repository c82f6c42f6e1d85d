using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ragdoll fighter: its limbs, its two arms with what they hold, its gem and its opponent.
/// </summary>
public class Character : MonoBehaviour
{
    public bool isPlayer;

    public Transform hips;
    public Transform backUpperArm;
    public Transform frontUpperArm;
    public Transform frontHand;

    public Arm backArm;
    public Arm frontArm;

    public Character opponent;
    public Transform gem;

    [HideInInspector]
    public List<Limb> activeLimbs;

    [HideInInspector]
    public List<Collider2D> colliders;

    private void Awake()
    {
        // Every limb starts active. colliders keeps all of them, so held items and shots keep
        // ignoring a limb after it is out of health.
        activeLimbs = new List<Limb>(GetComponentsInChildren<Limb>());
        colliders = new List<Collider2D>();
        foreach (Limb limb in activeLimbs)
        {
            limb.character = this;
            colliders.Add(limb.GetComponent<Collider2D>());
        }
    }

    public void DropItem(Item item)
    {
        if (backArm.item == item)
        {
            backArm.item = null;
        }
        if (frontArm.item == item)
        {
            frontArm.item = null;
        }

        item.Drop();
    }
}
