/*
 * Shows the _EMPs object on a timer. Each show turns on the animator, clears the static
 * gravityEMPs flag and counts one enemy; 3.8 s later StopGen hides it again and the count drops.
 * KillAll_BySkinEMP sets gravityEMPs, which EnemyEMP_Chir reads to kill its pieces.
 */
using UnityEngine;

public class EnemyEMP : MonoBehaviour
{

    Animator anim;
    public GameObject _EMPs;
    float timeSpaceGen;
    float timerGen;
    public static bool gravityEMPs;
    float timer;

    bool stopGen;
    void Start()
    {

        anim = GetComponent<Animator>();
        anim.enabled = false;
        // With int bounds 3 and 4, the first show always comes after exactly 3 seconds; later ones
        // come every whole 15 to 19 seconds.
        timeSpaceGen = Random.Range(3, 4);

    }

    void Update()
    {
        Controller_Gen();

        // The spawn timer keeps counting while the EMPs are up, so the 3.8 s hide always falls
        // inside the next gap.
        if (stopGen)
        {
            timer += Time.deltaTime;
            if (timer >= 3.8f)
            {
                StopGen();
                Rada.countEnemy--;
                timer = 0;

            }
        }

    }

    void Controller_Gen()
    {
        timerGen += Time.deltaTime;
        if (timerGen >= timeSpaceGen)
        {

            Gen_EMP();
            timeSpaceGen = Random.Range(15, 20);
            timerGen = 0;
        }

    }

    public void KillAll_BySkinEMP()
    {
        anim.enabled = false;
        gravityEMPs = true;
    }

    public void Gen_EMP()
    {
        anim.enabled = true;
        gravityEMPs = false;
        _EMPs.SetActive(true);
        stopGen = true;

        Rada.countEnemy++;

    }

    public void StopGen()
    {
        _EMPs.SetActive(false);
        anim.enabled = false;
        stopGen = false;
    }
}
