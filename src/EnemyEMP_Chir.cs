/*
 * An EMP piece that stays at its start position until a tagged hit or the static
 * EnemyEMP.gravityEMPs flag sets its health to zero. While dead it falls at 4 units per second and
 * pays upMoney once. It shows its effect after timeEfect_Start, and a single scheduled Restart
 * puts it back where it started at full health.
 */
using UnityEngine;

public class EnemyEMP_Chir : MonoBehaviour
{

    public int health;
    int healthMax;
    public GameObject dieEfect;
    SpriteRenderer bodyEnemy;
    BoxCollider2D box;
    Vector3 posFirst;

    Rigidbody2D rb2D;

    float timer;


    protected Player playerScript;
    public int upMoney;
    protected bool isUpMoney;
    protected bool keepUpMoney = true;

    bool checkGravity = true;

    float timerMaxSetAtive = 1.5f;

    float timeEfect_Start = 1f;




    void Start()
    {
        posFirst = transform.position;

        healthMax = health;
        bodyEnemy = GetComponent<SpriteRenderer>();
        box = GetComponent<BoxCollider2D>();
        rb2D = GetComponent<Rigidbody2D>();

        playerScript = FindObjectOfType<Player>();
    }

    void Update()
    {

        EnemyDie();
        // checkGravity makes the flag kill only once per rise to true. Restart sets checkGravity
        // to the inverse of the flag, so a flag that is still true after a respawn does not kill
        // the piece again.
        if (EnemyEMP.gravityEMPs && checkGravity)
        {
            health = 0;
            checkGravity = false;
        }
        else if (!EnemyEMP.gravityEMPs)
        {
            checkGravity = true;
        }

        if (isUpMoney)
        {
            AddMoneyToPlayer();
        }

    }

    void EnemyDownHealth(int _DownHealth)
    {
        health -= _DownHealth;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Laze" || other.gameObject.tag == "Player" ||
            other.gameObject.tag == "BulletPlayer" || other.gameObject.tag == "Shield" ||
            other.gameObject.tag == "Ground")
        {
            EnemyDownHealth(healthMax);
            // A direct hit shows the effect at once and restarts 4 s later. A gravity kill keeps
            // the defaults: effect at 1 s, restart 1.5 s after that.
            timerMaxSetAtive = 4f;
            timeEfect_Start = 0;
        }

    }

    void EnemyDie()
    {
        if (health <= 0)
        {
            timer += Time.deltaTime;

            if (keepUpMoney)
            {
                isUpMoney = true;

                playerScript.moneyCurrent_Real += upMoney;
                keepUpMoney = false;
            }
            Fall();
            // The effect step runs only within one second after timeEfect_Start, and IsInvoking
            // keeps Restart to one pending call. Example for a gravity kill: it falls 4 units in
            // the first second, then Restart comes at about 2.5 s.
            if (timer >= timeEfect_Start && timer < (timeEfect_Start + 1))
            {
                dieEfect.SetActive(true);
                bodyEnemy.enabled = false;
                box.enabled = false;
                if (!IsInvoking("Restart"))
                {
                    Invoke("Restart", timerMaxSetAtive);
                }
            }
        }
    }

    public void Restart()
    {
        dieEfect.SetActive(false);
        box.enabled = true;

        timer = 0;
        health = healthMax;
        bodyEnemy.enabled = true;
        // checkGravity is set to the inverse of gravityEMPs here; see the note above on why.
        checkGravity = !EnemyEMP.gravityEMPs;
        transform.position = posFirst;
        timerMaxSetAtive = 1.5f;
        timeEfect_Start = 1f;

        keepUpMoney = true;
    }

    public void Fall()
    {
        transform.Translate(Vector3.down * 4 * Time.deltaTime);
    }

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
