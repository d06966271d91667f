/*
 * A plane that starts hidden at spamE. Once active, it flies left at 5 units per second and
 * destroys itself after passing spamStop. An EMP trigger shows the death effect, hides the sprite
 * and may enable the death sound, but the plane keeps moving until it is destroyed.
 */
using UnityEngine;

public class EnemyPlaneExample : MonoBehaviour
{
    public Transform spamE, spamStop;
    public int health;
    public GameObject die_Efect;
    protected SpriteRenderer bodyEnemy;
    protected Player playerScript;

    public AudioSource dieAudi;
    void Start()
    {
        transform.position = spamE.position;
        bodyEnemy = GetComponent<SpriteRenderer>();
        playerScript = FindObjectOfType<Player>();
        gameObject.SetActive(false);
    }

    void Update()
    {
        Move();
    }

    void Move()
    {
        if (transform.position.x >= spamStop.position.x)
        {
            transform.Translate(Vector3.left * 5 * Time.deltaTime);
        }
        else
        {
            // Destroy removes the object entirely, so unlike the pooled enemies this plane cannot
            // be shown again.
            Destroy(gameObject);
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "EMP")
        {
            EnemyDie();
        }
    }

    void EnemyDie()
    {

        die_Efect.SetActive(true);
        bodyEnemy.enabled = false;
        if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
        {
            dieAudi.enabled = true;
        }

    }
}
