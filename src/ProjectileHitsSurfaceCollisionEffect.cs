/*
 * Sits on a surface and reacts when a collider tagged "Projectile" hits it. It plays a penetration
 * sound at the surface and, at the projectile's position, spawns optional particles and an
 * optional static, tinted graphic.
 */
using UnityEngine;

public class ProjectileHitsSurfaceCollisionEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject particlesPrefab;
    [SerializeField]
    private GameObject graphicsPrefab;
    [SerializeField]
    private Color graphicsColor;
    [SerializeField]
    private AudioClip[] penetrationSounds;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag != "Projectile")
        {
            return;
        }

        ManagerAudio.instance.MakeSound(penetrationSounds, transform.position);

        if (particlesPrefab)
        {
            // The particles keep the prefab's own rotation rather than the projectile's rotation.
            Instantiate(particlesPrefab, collision.transform.position, particlesPrefab.transform.rotation);
        }

        if (graphicsPrefab)
        {
            GameObject graphicsContainer = Instantiate(graphicsPrefab, collision.transform.position, Quaternion.identity);
            graphicsContainer.GetComponent<SpriteRenderer>().color = graphicsColor;
            graphicsContainer.isStatic = true;
        }
    }
}
