/*
 * Pins this object to a fixed local offset each frame and aims it at a target copied from parkArea
 * whenever none is held.
 */
using UnityEngine;

public class TargetSystem : MonoBehaviour
{
    private Transform Target;
    public ParkArea parkArea;

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = new Vector3(-0.417f, -0.045f, 0.651f);
        if (Target)
        {
            transform.LookAt(Target);
        }
        else
        {
            Target = parkArea.Target;
        }
    }
}
