/*
 * Keeps an ordered waypoint list and draws it as gizmos. Each gizmo pass runs one-shot reverse and
 * rename actions, then, while DrawAndRefreshList is on, draws each direct child and appends any
 * child not yet listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Path : MonoBehaviour
{
    public bool DrawAndRefreshList = false;
    public bool CorrectWayNames = false;
    public bool reverse = false;
    public List<Transform> Waypoints = new List<Transform>();
    /// <summary>
    /// Kept between gizmo passes, so each yellow line joins a child to the one drawn before it.
    /// </summary>
    private Vector3 lastPos = new Vector3();

    // Update is called once per frame
    void Update()
    {

    }
    void OnDrawGizmos()
    {
        if (reverse)
        {
            Waypoints.Reverse();
            reverse = false;
        }
        if (CorrectWayNames)
        {
            for (int i = 0; i < Waypoints.Count; i++)
            {
                Waypoints[i].name = "Way-" + i;

            }
            CorrectWayNames = false;
        }
        if (DrawAndRefreshList)
        {
            // GetComponentInChildren returns this object's own Transform, so enumerating it walks
            // the direct children in hierarchy order.
            Transform objs = gameObject.GetComponentInChildren<Transform>();
            foreach (Transform item in objs)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(item.position, 0.5f);
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(item.position, lastPos);
                lastPos = item.position;

                int res = SearchInArray(item, Waypoints);
                // SearchInArray gives 1 for a child already listed, so only new children are
                // appended.
                if (res != 1)
                {
                    Waypoints.Add(item);
                }
            }
        }
    }
    private int SearchInArray(Transform item, List<Transform> array)
    {
        for (int i = 0; i < array.Count; i++)
        {
            if (item == array[i])
            {
                return 1;
            }
        }
        return -1;
    }
}
