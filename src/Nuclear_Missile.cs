/*
 * A missile that starts hidden at spamStart, flipped upside down, drawn on the Default layer and
 * with its collider off. It rises until it reaches the height of spamBetween, then each frame
 * locks onto the player's x, turns upright, falls and becomes hittable. On death it shows the
 * effect and pays upMoney once, then after 0.5 s it restores its start state and deactivates. When
 * the map raises the enemy level-up flag, it retags itself once.
 */
using UnityEngine;
using UnityEngine.UI;


public class Nuclear_Missile : MonoBehaviour
{
    public int health;
    int healthMax;
    public GameObject die_Efect;
    SpriteRenderer bodyEnemy;
    public Transform spamStart, spamBetween;
    public float speed;
    BoxCollider2D box;

    Transform player;
    protected Player playerScript;

    public int upMoney;
    protected bool isUpMoney;
    bool checkGen;



    protected Mana_Skin mana_Skin;

    AudioSource boomAudi;
    float timerDie;


    bool moveUp = true;
    protected bool keepUpMoney = true;
    bool levelup = true;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerScript = player.GetComponent<Player>();
        // Only spamBetween's height is read by Move; its x is set to the player's x here.
        spamBetween.position = new Vector3(player.position.x, spamBetween.position.y, spamBetween.position.z);
        moveUp = true;
        healthMax = health;
        bodyEnemy = GetComponent<SpriteRenderer>();
        bodyEnemy.sortingLayerName = "Default";
        bodyEnemy.sortingOrder = 2;
        box = GetComponent<BoxCollider2D>();
        box.enabled = false;
        transform.position = spamStart.position;
        // The negative y scale draws the rising missile flipped. Move sets it to positive once the
        // missile turns to fall.
        transform.localScale = new Vector3(0.7f, -0.7f, 0);
        checkGen = true;

        mana_Skin = FindObjectOfType<Mana_Skin>();
        // GetComponentInParent checks this object first, then its parents.
        boomAudi = GetComponentInParent<AudioSource>();

        keepUpMoney = true;


        gameObject.SetActive(false);
    }

    void Update()
    {
        // Move is skipped while dead, so the missile stays where it was hit while the effect
        // plays.
        if (health > 0)
        {

            Move();
        }
        Die();
        LevelUp();



        if (isUpMoney)
        {
            AddMoneyToPlayer();
        }
    }

    void Move()
    {
        // Once moveUp is false it stays false until the death reset, so the missile keeps falling
        // after it drops below spamBetween.
        if (transform.position.y >= spamBetween.position.y)
        {
            moveUp = false;
        }
        if (moveUp)
        {
            transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
        else
        {
            // The x position is snapped to the player's x every frame, so the falling missile
            // follows the player exactly.
            transform.position =
              new Vector3(player.position.x, transform.position.y, transform.position.z);
            transform.localScale = new Vector3(0.7f, 0.7f, 0);
            transform.Translate(Vector3.down * speed * Time.deltaTime);
            box.enabled = true;
            bodyEnemy.sortingLayerName = "Player";
            bodyEnemy.sortingOrder = 2;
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
            timerDie += Time.deltaTime;

            health = 0;
            die_Efect.SetActive(true);
            bodyEnemy.enabled = false;

            if (keepUpMoney)
            {
                isUpMoney = true;

                Rada.countEnemy--;
                playerScript.moneyCurrent_Real += upMoney;
                keepUpMoney = false;
            }

            if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
            {
                boomAudi.enabled = true;


            }

            // The reset puts back every start-state setting from Awake: flipped scale, rising,
            // spamStart position, Default layer and collider off.
            if (timerDie >= 0.5f)
            {
                transform.localScale = new Vector3(0.7f, -0.7f, 0);
                moveUp = true;
                transform.position = spamStart.position;
                die_Efect.SetActive(false);
                health = healthMax;
                bodyEnemy.enabled = true;
                bodyEnemy.sortingLayerName = "Default";
                bodyEnemy.sortingOrder = 2;
                box.enabled = false;
                Invoke("StopBoomSound", 2f);
                timerDie = 0;

                keepUpMoney = true;



                gameObject.SetActive(false);
            }
        }
    }

    void StopBoomSound()
    {
        boomAudi.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Laze")
        {
            // Lasers, the ground, the player, the shield and KillAll remove full health.
            // BulletPlayer removes 1, so a missile with more health needs several bullet hits.
            EnemyDownHealth(healthMax);
        }
        else if (other.gameObject.tag == "Ground")
        {
            EnemyDownHealth(healthMax);
        }
        else if (other.gameObject.tag == "BulletPlayer")
        {

            EnemyDownHealth(1);
            if (health <= 0)
            {
                mana_Skin.isPefect = true;
            }

        }
        else if (other.gameObject.tag == "Player")
        {
            EnemyDownHealth(healthMax);
        }
        else if (other.gameObject.tag == "Shield")
        {
            EnemyDownHealth(healthMax);
            if (health <= 0)
            {
                mana_Skin.isPefect = true;
            }
        }
        else if (other.gameObject.tag == "KillAll")
        {
            EnemyDownHealth(healthMax);

        }
    }

    void LevelUp()
    {
        if (Map_Controller._LevelUpEnemy && levelup)
        {
            // levelup is never set back, so the new tag stays across respawns. The tag must exist
            // in the project's tag list, or Unity throws on assignment.
            gameObject.tag = "BulletEnemy_D90";
            levelup = false;
        }
    }
    /// <summary>
    /// This counts the shown money up by 4 per frame, as in EnemyChoper, and clamps it to
    /// moneyCurrent_Real when it reaches or passes the total.
    /// </summary>
    protected void AddMoneyToPlayer()
    {
        if (playerScript.myMoney < playerScript.moneyCurrent_Real)
        {
            playerScript.myMoney += 4;

        }
        else
        {
            isUpMoney = false;
            playerScript.myMoney = playerScript.moneyCurrent_Real;
        }
    }
}
