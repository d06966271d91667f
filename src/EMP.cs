/*
 * Calls KillAll_BySkinEMP on the EnemyEMP found once in Awake whenever this object's trigger meets
 * a collider tagged EMP_Enemy.
 */
using UnityEngine;

public class EMP : MonoBehaviour
{
    private EnemyEMP enemyEMP;
    void Awake()
    {
        enemyEMP = FindObjectOfType<EnemyEMP>();
    }

    public void KillALL_EMP()
    {
        // Check Kill All
        
            enemyEMP.KillAll_BySkinEMP();
        
        
       
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "EMP_Enemy")
        {
            KillALL_EMP();
          
        }
    }
}
