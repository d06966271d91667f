/*
 * Lights up to six red radar points: for a count n it turns on pointRed[0] to pointRed[n-1] and
 * turns off the rest. The count is a static value that other scripts change. It is clamped to the
 * range 0 to 6 each frame.
 */
using UnityEngine;

public class Rada : MonoBehaviour
{
    /// <summary>
    /// Static, so every Rada instance shows the same count. Values below 0 are reset to 0, and
    /// values above 6 are cut to 6.
    /// </summary>
    public static int countEnemy;
    /// <summary>
    /// Must hold at least six entries, because every branch touches indices 0 through 5.
    /// </summary>
    public GameObject[] pointRed;

    // Update is called once per frame
    void Update()
    {
        ControllerAtivePointRed();
    }
    private void ControllerAtivePointRed()
    {
        // A negative count is treated as empty and stored back as 0.
        if(countEnemy <= 0)
        {
            countEnemy = 0;
            pointRed[0].SetActive(false);
            pointRed[1].SetActive(false);
            pointRed[2].SetActive(false);
            pointRed[3].SetActive(false);
            pointRed[4].SetActive(false);
            pointRed[5].SetActive(false);
        }
        else if(countEnemy == 1)
        {
            pointRed[0].SetActive(true);
            pointRed[1].SetActive(false);
            pointRed[2].SetActive(false);
            pointRed[3].SetActive(false);
            pointRed[4].SetActive(false);
            pointRed[5].SetActive(false);
        }
        else if (countEnemy == 2)
        {
            pointRed[0].SetActive(true);
            pointRed[1].SetActive(true);
            pointRed[2].SetActive(false);
            pointRed[3].SetActive(false);
            pointRed[4].SetActive(false);
            pointRed[5].SetActive(false);
        }
        else if (countEnemy == 3)
        {
            pointRed[0].SetActive(true);
            pointRed[1].SetActive(true);
            pointRed[2].SetActive(true);
            pointRed[3].SetActive(false);
            pointRed[4].SetActive(false);
            pointRed[5].SetActive(false);
        }
        else if (countEnemy == 4)
        {
            pointRed[0].SetActive(true);
            pointRed[1].SetActive(true);
            pointRed[2].SetActive(true);
            pointRed[3].SetActive(true);
            pointRed[4].SetActive(false);
            pointRed[5].SetActive(false);
        }
        else if (countEnemy == 5)
        {
            pointRed[0].SetActive(true);
            pointRed[1].SetActive(true);
            pointRed[2].SetActive(true);
            pointRed[3].SetActive(true);
            pointRed[4].SetActive(true);
            pointRed[5].SetActive(false);
        }
        else if (countEnemy == 6)
        {
            pointRed[0].SetActive(true);
            pointRed[1].SetActive(true);
            pointRed[2].SetActive(true);
            pointRed[3].SetActive(true);
            pointRed[4].SetActive(true);
            pointRed[5].SetActive(true);
        }
        // The clamp runs after the display. A count of 9 matches no branch, so the points keep
        // their earlier state for that frame. It becomes 6 here, and all six light on the next
        // frame.
        if(countEnemy  > 6)
        {
            countEnemy = 6;
        }
    }
}
