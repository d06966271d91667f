/*
 * A one-hit bomb that starts hidden and loses health on any tagged hit. While its health is zero
 * or below, Die runs every frame: it shows die_Efect at the hit point, hides the sprite and
 * collider, and plays the blast sound. After half a second it restores itself and deactivates, so
 * the same object can be shown again.
 */
using UnityEngine;

public class BoomEnemyJet : MonoBehaviour {

    int health;
    int healthMax;
    public GameObject die_Efect;
    SpriteRenderer bodyBoom;
    Vector3 posBoom;
    BoxCollider2D box2D;
    public GameObject spamJet;
    public AudioSource boomAudi;
    Player playerScript;

    float timerDie;

    void Start () {
        health = 1;
        healthMax = 1;
        bodyBoom = GetComponent<SpriteRenderer>();
        // boomAudi is always replaced by the AudioSource on spamJet, so spamJet must be assigned
        // and carry one.
        boomAudi = spamJet.GetComponent<AudioSource>();
        
        box2D = GetComponent<BoxCollider2D>();

        playerScript = FindObjectOfType<Player>();
        gameObject.SetActive(false);
    }
	
	void Update () {
        Die();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Laze")
        {
            EnemyDownHealth(1);
            // The explosion is placed above whatever hit the bomb: 4 units for lasers, bullets and
            // KillAll, 2 for the player and 4.5 for the shield.
            posBoom = other.gameObject.transform.position + new Vector3(0, 4f);
        }
        else if (other.gameObject.tag == "BulletPlayer")
        {
            EnemyDownHealth(1);
            posBoom = other.gameObject.transform.position + new Vector3(0, 4f);
        }
        else if (other.gameObject.tag == "Player")
        {
            // healthMax is 1 here, so these full-health hits do the same damage as a single
            // bullet.
            EnemyDownHealth(healthMax);
            posBoom = other.gameObject.transform.position + new Vector3(0, 2f);
        }
        else if (other.gameObject.tag == "Shield")
        {

            EnemyDownHealth(healthMax);

            posBoom = other.gameObject.transform.position + new Vector3(0, 4.5f);
        }
        else if (other.gameObject.tag == "KillAll")
        {
            EnemyDownHealth(healthMax);
            posBoom = other.gameObject.transform.position + new Vector3(0, 4f);

        }

    }

    void EnemyDownHealth(int _DownHealth)
    {
        health -= _DownHealth;
    }

    void Die()
    {
        if (health <= 0)
        {
            // timerDie counts only while dead, so the reset below fires once 0.5 s has built up
            // (about 30 frames at 60 fps).
            timerDie += Time.deltaTime;

            health = 0;
            die_Efect.transform.position = posBoom;
            die_Efect.SetActive(true);
            bodyBoom.enabled = false;
            box2D.enabled = false;
            if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
            {
                boomAudi.enabled = true;

            }

            if (timerDie >= 0.5f)
            {
                box2D.enabled = true;
                die_Efect.SetActive(false);
                bodyBoom.enabled = true;
                timerDie = 0;
                health = healthMax;
                // StopSoundBoom is scheduled to turn the blast sound off three seconds after the
                // reset.
                Invoke("StopSoundBoom", 3f);

                gameObject.SetActive(false);
            }
        }
    }

    void StopSoundBoom()
    {
        boomAudi.enabled = false;
    }
}
