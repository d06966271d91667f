/*
 * A tank variant that fires lasers. Every override calls straight through to EnemyTank except
 * Shoot, which takes a laser from the pool at posShoot with only a force and plays the shot at
 * volume 0.5 instead of 0.8.
 */
using UnityEngine;
using System.Collections;

public class EnemyTank_Laze : EnemyTank
{
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
    }

    protected override void OnCollisionEnter2D(Collision2D other)
    {
        base.OnCollisionEnter2D(other);
    }

    protected override IEnumerator Shoot()
    {

        poolBullet.GetObjPool_Laze(posShoot.position, forceShoot);
        if (Sound_Manager.isPlaySound && !playerScript.isStopGame)
        {
            AudioSource.PlayClipAtPoint(shootAudi, Camera.main.transform.position, 0.5f);
        }

        yield return new WaitForSeconds(0.2f);
    }
}
