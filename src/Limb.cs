using UnityEngine;

/// <summary>
/// A body part that projectiles hit. Out of health, it leaves its character's active limbs.
/// </summary>
public class Limb : MonoBehaviour
{
    [HideInInspector]
    public Character character;

    public float health = 3f;

    public void Damage(Vector2 position, float damage)
    {
        health -= damage;

        if (health <= 0f)
        {
            character.activeLimbs.Remove(this);
        }
    }
}
