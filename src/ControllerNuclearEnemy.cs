/*
 * Hides the nuclear missile at start, then shows it when any code sets the shared static checkZen,
 * which this script clears so that each set shows it once.
 */
using UnityEngine;

public class ControllerNuclearEnemy : MonoBehaviour
{
    [HideInInspector]
    public static bool checkZen;
    public GameObject missileNuclear;
    // Use this for initialization
    private void Start()
    {
        missileNuclear.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        if (checkZen)
        {
            missileNuclear.SetActive(true);
            checkZen = false;
        }
    }
}
