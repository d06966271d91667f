/*
 * Each frame, destroys the object as soon as it has no child transforms left.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {

    private void Update()
    {
        if (transform.childCount == 0)
            GameObject.Destroy(gameObject);
    }
}
