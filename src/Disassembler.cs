using UnityEngine;

/// <summary>
/// Breaks an object apart: each sprite child falls away as loose debris that a Janitor settles, and
/// the object itself is destroyed.
/// </summary>
public class Disassembler : MonoBehaviour
{
    public void Break()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform part = transform.GetChild(i);
            if (part.GetComponent<SpriteRenderer>())
            {
                part.parent = null;
                part.gameObject.AddComponent<Rigidbody2D>();
                part.gameObject.AddComponent<Janitor>();
            }
        }

        Destroy(gameObject);
    }
}
