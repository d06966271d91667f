/*
 * Picks index 0 or 1 at random (the upper bound is exclusive) and sets both flags on that
 * ControllerEnemyPlane. Each frame, once the chosen controller has cleared checkZenCon, it picks
 * again, so at least two controllers must exist in the scene.
 */
using UnityEngine;

public class EnemyPlaneControllerZen : MonoBehaviour
{
    public ControllerEnemyPlane[] controllerZen;
    public int conZen;
	// Use this for initialization
	void Start () {
        controllerZen = FindObjectsOfType<ControllerEnemyPlane>();

        //random array controllerZen
        conZen = Random.Range(0, 2);
        controllerZen[conZen].checkZen = true;
        controllerZen[conZen].checkZenCon = true;
    }
	
	// Update is called once per frame
	void Update () {
        RandomZen();
    }

    public void RandomZen()
    {
        if (!controllerZen[conZen].checkZenCon)
        {
            conZen = Random.Range(0, 2);
            controllerZen[conZen].checkZen = true;
            controllerZen[conZen].checkZenCon = true;
        }
    }

}
