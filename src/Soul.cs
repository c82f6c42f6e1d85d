/*
 * Moves a soul particle effect toward the opponent's gem. SetTargetAndColor must be called first;
 * while target is null, nothing happens. Each frame it covers speed × deltaTime of the remaining
 * gap, so with speed 1 at 60 fps it closes 1/60 of the gap. Within 0.1 of the target, it updates
 * the souls UI, plays the gem animation, marks the arena as ready, and turns off emission so this
 * happens only once.
 */
using UnityEngine;

public class Soul : MonoBehaviour
{
    private ParticleSystem ps;
    public Transform target;
    private bool toPlayer;

    public float speed = 1f;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void SetTargetAndColor(Character character)
    {
        var main = ps.main;

        if (character.isPlayer)
        {
            // toPlayer is false for a player character, which is tinted green, and true otherwise,
            // which is tinted cyan.
            toPlayer = false;
            main.startColor = Color.green;
        }
        else
        {
            toPlayer = true;
            main.startColor = Color.cyan;
        }

        target = character.opponent.gem;
    }

    private void Update()
    {
        if (!target)
        {
            return;
        }

        transform.position += (target.position - transform.position) * speed * Time.deltaTime;

        if (ps.emission.enabled && Vector2.Distance(transform.position, target.position) < .1f)
        {
            // Sets the tutorial flag only until the "Collected First Soul" key exists.
            if (toPlayer && !PlayerPrefs.HasKey("Collected First Soul"))
            {
                UITutorial.hasCollectedSoul = true;
            }

            ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString();
            target.GetComponent<Animator>().Play("New State 0");

            ManagerGameplay.instance.isReadyForNextArena = true;

            var es = ps.emission;
            es.enabled = false;
        }
    }
}
