/*
 * Sets isDetect while a trigger collider whose GameObject shares this object's name is inside, and
 * clears it when such a collider leaves.
 */
using UnityEngine;

public class TriggerDetect : MonoBehaviour
{

    public bool isDetect = false;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == this.gameObject.name)
        {
            isDetect = true;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == this.gameObject.name)
        {
            isDetect = false;
        }
    }
}
