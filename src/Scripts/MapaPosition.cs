/*
 * Places this UI marker on the map according to where the player object named FPSController is in
 * the world.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapaPosition : MonoBehaviour
{
    Transform tr;
    Transform pltr;
    float cx;
    float cy;
    void Awake()
    {
        cx = -88f;
        cy = 43.5f;
        tr = transform;
        pltr = GameObject.Find("FPSController").transform;
    }
    void OnEnable()
    {
        // The world z axis is negated and scaled to map x, and world x is scaled to map y. For
        // example, a player at x 0, z -380 gives a marker at (207 - 88, 43.5) = (119, 43.5). This
        // runs only in OnEnable, so the marker stays put until it is enabled again.
        tr.localPosition = new Vector3(pltr.position.z / -380f * 207f + cx, pltr.position.x / 380f * 206f + cy, 0f);
    }
}
