/*
 * Periodically activates one enemy plane at spamE, but only while both checkZen and checkZenCon
 * are true. After a spawn, checkZen is cleared. The spawned enemy sets checkZen back to true and
 * checkZenCon to false when it dies or leaves, so checkZenCon must be raised again before the next
 * countdown runs.
 */
using UnityEngine;

public class ControllerEnemyPlane : MonoBehaviour
{
    public GameObject enemyPlane;

    protected float timeSpaceGen;
    protected float timerGen;

    public Transform spamE;

    [HideInInspector]
    public bool checkZen;
    [HideInInspector]
    public bool checkZenCon;

    public EnemyJet enemyJet;

    public bool isEnemyJet;
    public AudioSource moveAudi;

    void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so the first delay is a whole
        // 10 to 19 seconds.
        timeSpaceGen = Random.Range(10, 20);
        if (isEnemyJet)
        {
            enemyJet = GetComponentInChildren<EnemyJet>();
        }

        enemyPlane.SetActive(false);

    }

    void Update()
    {
        if (checkZen && checkZenCon)
        {
            Controller_Gen();
        }

    }

    protected virtual void Gen_Enemy()
    {
        enemyPlane.transform.position = spamE.position;
        enemyPlane.SetActive(true);
        if (isEnemyJet)
        {
            enemyJet.attack = true;
        }
        // Each spawn adds one to Rada.countEnemy; the enemy scripts subtract one when they die or
        // fly off.
        Rada.countEnemy++;



        if (Sound_Manager.isPlaySound)
        {
            Sound_Manager.instance.PlaySingle(moveAudi, 1.3f, 0.5f);
        }
    }
    protected virtual void Controller_Gen()
    {
        timerGen += Time.deltaTime;
        if (timerGen >= timeSpaceGen)
        {
            Gen_Enemy();
            // Later gaps are a whole 25 to 29 seconds.
            timeSpaceGen = Random.Range(25, 30);
            timerGen = 0;
            checkZen = false;
        }
    }

}
