/*
 * Base enemy behaviour: each frame the enemy moves left, applies new health when its container
 * signals a level-up, checks for death and counts the player's shown money toward the real total.
 * Tagged trigger hits lower health. At zero health, the death coroutine shows the effect, disables
 * the body and collider, and pays upMoney once. It then waits a second, restores health and the
 * components, pushes the object back onto the container's stack and deactivates it. A parent must
 * carry EnemyContain, because Start finds it with GetComponentInParent.
 */
using UnityEngine;
using System.Collections;

public class EnemyData : MonoBehaviour {
    public bool isEnemyTank;
    public GameObject gun;
    protected EnemyContain _enemys;
    public static bool enemyAppear = false; 
    public GameObject die_Efect;
    protected bool isEnemyDie;
    public int health;
    protected int healthMax;
    public int[] healthInLevel;
    protected bool levelUp = true;
    protected bool levelUpEnemy;
    protected int currentLevel;
    protected SpamController spamPos;
    public float speed;
    protected SpriteRenderer bodyEnemy;
    protected Rigidbody2D rb;
    protected BoxCollider2D box2D;
    protected Mana_Skin mana_Skin;
    protected Player playerScript;
    public int upMoney;
    protected bool isUpMoney;
    protected bool keepUpMoney = true;
    public AudioSource dieAudi;
    protected Vector3 posFirst;
    protected float timeSpaceShoot;
    protected bool efectboomMove;
    protected Vector3 posEfect;
    protected int moneyIncree;
    // Use this for initialization
    protected virtual void Start () {
        _enemys = GetComponentInParent<EnemyContain>();
        // healthMax keeps the full health, the inspector's until a level-up sets the level's, and
        // each death restores health to it.
        healthMax = health;
        bodyEnemy = GetComponent<SpriteRenderer>();
        currentLevel = Map_Controller._CurrentLevel;
        rb = GetComponent<Rigidbody2D>();
        box2D = GetComponent<BoxCollider2D>();
        mana_Skin = FindObjectOfType<Mana_Skin>();
        playerScript = FindObjectOfType<Player>();
        posFirst = transform.position;
    }
	
	// Update is called once per frame
	protected virtual void Update () {
        MoveEnemy();
        // The local levelUp guard lets each enemy apply a signal only once, and it rearms when the
        // container's flag drops. For example, at level 3 health becomes healthInLevel[2], so the
        // array needs an entry for every level from 1.
        if((_enemys.levelUp)&& (levelUp))
        {
            currentLevel = Map_Controller._CurrentLevel;
            EnemyLevelUp(healthInLevel[currentLevel - 1]);
            // Each enemy counts the container down by one, and at zero the container clears its
            // flag.
            _enemys.countChir_Uped_Level --;
            levelUp = false;
        }
        if(!(_enemys.levelUp))
        {
            levelUp = true;
        }

        // This starts every frame but does nothing while health is above zero. While health stays
        // at zero during the one-second wait, a new run starts each frame.
        StartCoroutine(EnemyDie());
        if (isUpMoney)
        {
            AddMoneyToPlayer();
        }
        if (efectboomMove)
        {
            // Drifts the moving death effect slowly left, at 0.1 units per second.
            die_Efect.transform.Translate(Vector3.left * 0.1f * Time.deltaTime);
        }
    }

    //move enemy
    protected virtual void MoveEnemy()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
    }

    //level up enemy
    protected virtual void EnemyLevelUp(int healthNextLevel)
    {
        health = healthNextLevel;
        healthMax = healthNextLevel;
    }

    //enemy down health for conllider laze
    protected virtual void EnemyDownHealth(int _DownHealth)
    {
        health -= _DownHealth;
    }

    //enemy die
    protected virtual IEnumerator EnemyDie()
    {
        if (health <= 0)
        {
            health = 0;
            die_Efect.SetActive(true);
            bodyEnemy.enabled = false;
            rb.isKinematic = true;
            box2D.enabled = false;
            if (isEnemyTank)
            {
                gun.SetActive(false);
            }
            isEnemyDie = true;
            // keepUpMoney makes the payout, the Rada.countEnemy decrement and the money count-up
            // happen once per death, even though several runs of this coroutine overlap.
            if (keepUpMoney)
            {
                isUpMoney = true;
                Rada.countEnemy--;
                playerScript.moneyCurrent_Real += upMoney;
                keepUpMoney = false;
            }
            if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
            {
                dieAudi.enabled = true;
                // The death sound is switched off again one second later by SoundEnemyDieStop.
                Invoke("SoundEnemyDieStop", 1);
            }
            yield return new WaitForSeconds(1);
            timeSpaceShoot = 0;
            die_Efect.SetActive(false);
            health = healthMax;
            //add enemy stack in stack
            AddEnemyInStack();

            bodyEnemy.enabled = true;
            rb.isKinematic = false;
            box2D.enabled = true;
            keepUpMoney = true;
            isEnemyDie = false;
            if (isEnemyTank)
            {
                // A tank's speed is set to 2.5 when it is reset for reuse.
                speed = 2.5f;
                gun.SetActive(true);
            }
            efectboomMove = false;
            // Deactivating the object also stops the other death coroutines still waiting from
            // earlier frames.
            this.gameObject.SetActive(false);
        }
    }
    //stop sound of enemy die
    protected void SoundEnemyDieStop()
    {
        dieAudi.enabled = false;
    }

    //Add enemy in Stack
    protected void AddEnemyInStack()
    {
        _enemys.StackEnemy.Push(this.gameObject);
    }

    /// <summary>
    /// Laze, Player, Shield and KillAll hits subtract healthMax, BulletPlayer subtracts 1 and
    /// Bullet_UAV subtracts 2. Bullet, UAV and Shield kills also set mana_Skin.isPefect. Every hit
    /// moves the death effect to the enemy and starts its drift.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Laze")
        {
            EnemyDownHealth(healthMax);
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
        else if (other.gameObject.tag == "BulletPlayer")
        {
            // For example, an enemy with health 3 dies on the third player bullet.
            EnemyDownHealth(1);
            if(health <= 0)
            {
                mana_Skin.isPefect = true;
            }
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
        else if(other.gameObject.tag == "Player")
        {
            EnemyDownHealth(healthMax);
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
        else if(other.gameObject.tag =="Bullet_UAV")
        {
            EnemyDownHealth(2);
            if (health <= 0)
            {
                mana_Skin.isPefect = true;
            }
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
        else if(other.gameObject.tag == "Shield")
        {
            EnemyDownHealth(healthMax);
            if (health <= 0)
            {
                mana_Skin.isPefect = true;
            }
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
        else if(other.gameObject.tag=="KillAll")
        {
            EnemyDownHealth(healthMax);
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
    }

    //increase money
    protected void AddMoneyToPlayer()
    {
        // Each frame, adds 4 to myMoney until it reaches moneyCurrent_Real, then snaps it to the
        // real value and stops. For example, with a shown 100 and a real 110, the steps are 104,
        // 108, 112, and then the value is set to 110.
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
