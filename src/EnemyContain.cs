/*
 * Pools one group's enemies: Start pushes every listed enemy onto a stack, GenEnemy pops one and
 * activates it at a spawn point, and dying children push themselves back.
 */
using UnityEngine;
using System.Collections;

public class EnemyContain : MonoBehaviour {
    public GameObject[] enemys;
    GameObject enemySetAtive;
    [HideInInspector]
    public bool levelUp;
    public int countChir_Uped_Level;
    protected SpamController spamPos;
    public Stack StackEnemy;
    public static bool enemyAppear = true;
    // Use this for initialization
    void Start () {
        spamPos = FindObjectOfType<SpamController>();
        
        //day tat ca enemy vao stack
        StackEnemy = new Stack();
        for(int i = 0; i < enemys.Length; i++)
        {
            StackEnemy.Push(enemys[i]);
        }
    }
	// Update is called once per frame
	void Update () {
        if(Map_Controller._LevelUpEnemy)
        {
            levelUp = true;
        }
        // levelUp stays on while the global level-up flag is set, and once that flag is off it
        // clears when the children have counted countChir_Uped_Level down to zero.
        if((levelUp))
        {
            if((countChir_Uped_Level == 0) ){
                levelUp = false;
            }
        }
        if (enemyAppear)
        {
            enemyAppear = false;
        }
    }

    //gen enemy
    public void GenEnemy(Transform posZen)
    {
        // The stack must not be empty here, because Stack.Pop throws when it is.
        enemySetAtive = (GameObject)StackEnemy.Pop();
        enemySetAtive.transform.position = posZen.position;
        enemySetAtive.SetActive(true);
    }
}
