/*
 * A helicopter enemy that flies left until it passes spamStopE, then hovers with a small bob and
 * fires pooled bullets at the player. When health drops to zero from a tagged hit, the EnemyDie
 * coroutine hides it and pays upMoney once. After 1.5 s it restores the enemy, hands control back
 * to the parent ControllerEnemyPlane through checkZen and deactivates it. AddMoneyToPlayer then
 * counts the player's shown money up toward the real total over several frames.
 */
using UnityEngine;
using System.Collections;

public class EnemyChoper : MonoBehaviour
{
    /// <summary>
    /// With 0.2 s between shots, the helicopter fires five bullets per second while attacking.
    /// </summary>
    protected float timeRate = 0.2f;
    public int health;
    protected int healthMax;
    public GameObject die_Efect;
    protected SpriteRenderer bodyEnemy;
    protected BoxCollider2D box2D;
    protected ControllerEnemyPlane controllerEnemyPlane;
    public Transform spamE, spamStopE;
    [SerializeField]
    GameObject gun;
    public Transform posShoot;
    [SerializeField]
    Transform posShootDir;
    [SerializeField]
    float forceBullet;
    float timer;
    protected Transform player;
    public float speed;
    public GameObject shootEfect;
    float timeAnimation_Stay;
    PoolManager poolManager;

    protected float timeSpaceGen;
    protected float timerGen;
    protected bool enemyDie;
    protected Player playerScript;
    public int upMoney;
    protected bool isUpMoney;

    protected Mana_Skin mana_Skin;

    public AudioSource shootAudi, dieAudi, moveAudi;

    protected bool playSound;

    protected bool keepUpMoney = true;

    void Awake()
    {
        posShootDir = player;
        poolManager = GetComponent<PoolManager>();
        InitBasic();

    }

    /// <summary>
    /// Shared with EnemyJet. healthMax is taken from the Inspector value of health so each respawn
    /// can restore it. The scene needs an object tagged Player, and this object needs a
    /// ControllerEnemyPlane above it.
    /// </summary>
    protected virtual void InitBasic()
    {
        healthMax = health;
        bodyEnemy = GetComponent<SpriteRenderer>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerScript = player.GetComponent<Player>();
        controllerEnemyPlane = GetComponentInParent<ControllerEnemyPlane>();
        mana_Skin = FindObjectOfType<Mana_Skin>();
        // The enemy uses the spawner's AudioSource for its move sound, so both scripts start and
        // stop the same source.
        moveAudi = GetComponentInParent<ControllerEnemyPlane>().moveAudi;

        box2D = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        // Enemies enter from the right, so being at or right of spamStopE means still flying in.
        if (transform.position.x >= spamStopE.position.x)
        {
            Move();
        }
        else
        {
            if (!playerScript.playerDie)
            {
                Attack();
            }
            else
            {
                shootAudi.Stop();
            }
            Animation_ChopperIdle();
        }


        if (Time.timeScale == 0)
        {
            shootAudi.Stop();
            moveAudi.Stop();
        }

        // A new coroutine starts every frame. While health is above zero it ends at once. While
        // dead, each frame starts another one that waits 1.5 s; the first to finish resets and
        // deactivates the object, which stops the others.
        StartCoroutine(EnemyDie());

        if (isUpMoney)
        {
            AddMoneyToPlayer();
        }


        if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
        {
            moveAudi.enabled = true;
        }
        else if (!Sound_Manager.isPlaySound || playerScript.isStopGame)
        {

            moveAudi.enabled = false;
            dieAudi.enabled = false;
        }
    }

    protected virtual void Move()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
    }

    void Animation_ChopperIdle()
    {
        // The bob cycle lasts 0.95 s: 0.5 s down and then 0.45 s up, both at 0.25 units per
        // second. That is 0.125 down against 0.1125 up.
        timeAnimation_Stay += Time.deltaTime;
        if (timeAnimation_Stay < 0.5f)
        {
            transform.Translate(new Vector3(0, -1) * 0.25f * Time.deltaTime);
        }
        else if (timeAnimation_Stay >= 0.5f && timeAnimation_Stay <= 0.95f)
        {
            transform.Translate(new Vector3(0, 1) * 0.25f * Time.deltaTime);
        }

        if (timeAnimation_Stay > 0.95f)
        {
            timeAnimation_Stay = 0;
        }
    }

    protected virtual void Attack()
    {
        if (enemyDie)
        {
            return;

        }
        shootEfect.SetActive(true);
        timer += Time.deltaTime;
        // playSound limits the firing sound to one start per life; EnemyDie clears it after the
        // respawn reset.
        if (!playSound)
        {
            shootAudi.volume = 1;

            if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
            {
                Sound_Manager.instance.PlaySingle(shootAudi, 1.75f, 0.8f);
            }
            playSound = true;
        }

        if (timer >= timeRate)
        {
            poolManager.GetObjPool(posShoot.position, gun.transform.localRotation, forceBullet, posShoot, player);

            timer = 0;
        }
    }
    protected virtual IEnumerator EnemyDie()
    {
        if (health <= 0)
        {
            box2D.enabled = false;
            health = 0;
            die_Efect.SetActive(true);
            bodyEnemy.enabled = false;
            enemyDie = true;
            gun.SetActive(false);

            // EnemyDie runs on many frames while dead, so keepUpMoney makes the reward and the
            // Rada.countEnemy decrement happen once per death.
            if (keepUpMoney)
            {


                isUpMoney = true;

                Rada.countEnemy--;
                playerScript.moneyCurrent_Real += upMoney;
                keepUpMoney = false;
            }


            if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
            {
                shootAudi.Stop();
                moveAudi.Stop();
                dieAudi.enabled = true;
            }

            yield return new WaitForSeconds(1.5f);
            gun.SetActive(true);
            die_Efect.SetActive(false);
            health = healthMax;
            bodyEnemy.enabled = true;
            enemyDie = false;
            playSound = false;

            keepUpMoney = true;


            box2D.enabled = true;

            dieAudi.enabled = false;



            // These two flags let ControllerEnemyPlane resume its spawn timer once checkZenCon is
            // set again.
            controllerEnemyPlane.checkZen = true;
            controllerEnemyPlane.checkZenCon = false;
            gameObject.SetActive(false);
        }

    }

    protected virtual void EnemyDownHealth(int _DownHealth)
    {
        health -= _DownHealth;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Lasers, the player, EMP, shield and KillAll remove full health. BulletPlayer removes 1
        // and Bullet_UAV removes 2. Only bullet, UAV and shield kills set mana_Skin.isPefect.
        if (other.gameObject.tag == "Laze")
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
        else if (other.gameObject.tag == "Bullet_UAV")
        {
            EnemyDownHealth(2);
            if (health <= 0)
            {
                mana_Skin.isPefect = true;
            }
        }
        else if (other.gameObject.tag == "EMP")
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

    /// <summary>
    /// Adds 4 per frame until myMoney reaches the real total, then clamps it. Example: going from
    /// 100 to 110 shows 104, 108, 112, and then 110 on the next frame.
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
