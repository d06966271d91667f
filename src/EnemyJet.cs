/*
 * A jet version of EnemyChoper. It uses the base setup and damage rules, but its own Update flies
 * straight left from spamE to spamStopE with no hovering and no gunfire. The first time it passes
 * the player's x on a spawn, it shows its boom object. It returns to the spawner either by dying
 * (with reward) or by reaching spamStopE (without reward); both paths decrement Rada.countEnemy.
 */
using UnityEngine;

public class EnemyJet : EnemyChoper
{
    public GameObject boom;

    float timerDie;

    [HideInInspector]
    public bool attack = true;
    void Awake()
    {
        InitBasic();
        transform.position = spamE.transform.position;
        // The boom is placed at the player's current x, at the height of posShoot.
        boom.transform.position = new Vector2(player.transform.position.x, posShoot.transform.position.y);
        enemyDie = false;
        attack = true;
    }

    void Update()
    {
        Move();

        // This calls the jet's own Attack, which only releases the boom, not the base bullet
        // firing.
        if (!playerScript.playerDie && !enemyDie)
        {
            Attack();
        }
        MoveStop();

        EnemyDie();

        // EnemyDie sets checkZen during the 1.5 s death window, so in that time the boom is moved
        // each frame to the player's current x for the next pass.
        if (controllerEnemyPlane.checkZen)
        {
            Restart();
        }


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

    protected override void InitBasic()
    {
        base.InitBasic();
    }

    protected override void Move()
    {
        base.Move();
    }

    void MoveStop()
    {
        // Flying past spamStopE counts as leaving: the jet is reset to spamE and the spawner is
        // freed, but no money is paid.
        if (transform.position.x <= spamStopE.transform.position.x)
        {
            transform.position = spamE.transform.position;
            moveAudi.Stop();
            controllerEnemyPlane.checkZen = true;
            controllerEnemyPlane.checkZenCon = false;
            
            Rada.countEnemy--;
            gameObject.SetActive(false);


        }
    }

    void EnemyDie()
    {
        if (health <= 0)
        {
            timerDie += Time.deltaTime;

            health = 0;
            die_Efect.SetActive(true);
            bodyEnemy.enabled = false;
            enemyDie = true;
            // checkZen is set on the first dead frame, not only at the reset, which is what starts
            // the boom repositioning in Update.
            controllerEnemyPlane.checkZen = true;
            boom.SetActive(false);


            box2D.enabled = false;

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

            if (timerDie >= 1.5f)
            {
                enemyDie = false;
                transform.position = spamE.position;
                die_Efect.SetActive(false);
                health = healthMax;
                bodyEnemy.enabled = true;
                timerDie = 0;
                keepUpMoney = true;


                box2D.enabled = true;

                dieAudi.enabled = false;
                controllerEnemyPlane.checkZen = true;
                controllerEnemyPlane.checkZenCon = false;
                gameObject.SetActive(false);
            }


        }
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
    }

    void Attack()
    {
        // ControllerEnemyPlane sets attack back to true on each spawn, so the boom is released at
        // most once per pass.
        if (transform.position.x <= player.position.x && attack && !enemyDie)
        {
            boom.SetActive(true);
            attack = false;
        }
    }

    void Restart()
    {
        boom.transform.position = new Vector2(player.transform.position.x, posShoot.transform.position.y);
    }
}
