/*
 * A tank enemy built on EnemyData. Each frame it runs the base update, then fires a pooled bullet
 * from posShoot toward posShootDir every timeSpaceAttack seconds, as long as both the tank and the
 * player are alive. It starts inactive with speed 2.5, slows to 2 the first time it touches
 * CheckUpE, and dies on contact with the player. Touching LimitSpace deactivates it and returns it
 * through AddEnemyInStack.
 */
using UnityEngine;
using System.Collections;

public class EnemyTank : EnemyData
{

    public Transform posShoot, posShootDir;

    protected PoolManager poolBullet;

    public float forceShoot;

    protected bool checkVeticalEnemy;

    public AudioClip shootAudi;
    public float timeSpaceAttack = 4;

    protected bool checkUp = true;
    
    protected virtual void Start()
    {
        base.Start();
        poolBullet = GetComponentInParent<PoolManager>();
        gameObject.SetActive(false);
        // This is set after base.Start, so it overrides any starting speed the base sets.
        speed = 2.5f;
    }

    protected virtual void Update()
    {
        base.Update();
        Attack();
    }


    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);

        if (other.gameObject.tag == "CheckUpE" && checkUp)
        {
            speed = 2f;
            checkUp = false;
        }

        if (other.gameObject.tag == "Player")
        {
            EnemyDownHealth(healthMax);
        }

        if (other.gameObject.tag == "LimitSpace")
        {
            gameObject.SetActive(false);

            AddEnemyInStack();
        }
    }

    protected virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // A physical collision also moves the death effect to the tank's position and sets
            // efectboomMove; the trigger path only removes health.
            EnemyDownHealth(healthMax);
            posEfect = transform.position;
            die_Efect.transform.position = posEfect;
            efectboomMove = true;
        }
    }

    protected void Attack()
    {
        if (isEnemyDie || playerScript.playerDie)
        {
            return;
        }
        timeSpaceShoot += Time.deltaTime;

        // With the default of 4, the tank fires once every 4 seconds of shooting time.
        if (timeSpaceShoot >= timeSpaceAttack)
        {
            timeSpaceShoot = 0;
            StartCoroutine(Shoot());
        }
    }

    /// <summary>
    /// The bullet and its sound come before the yield, so the 0.2 s wait has no effect on the
    /// firing rate.
    /// </summary>
    protected virtual IEnumerator Shoot()
    {

        poolBullet.GetObjPool(posShoot.position, gun.transform.localRotation, forceShoot, posShoot, posShootDir);
        if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
        {
            AudioSource.PlayClipAtPoint(shootAudi, Camera.main.transform.position, 0.8f);


        }


        yield return new WaitForSeconds(0.2f);
    }
}
