/*
 * Switches the scene fog and camera background and toggles the oxygen bar objects when the camera
 * crosses waterLevel. Other components read isUnder to know whether the camera is under water.
 */
using UnityEngine;
using UnityEngine.Networking;

public class UnderwaterCamera : MonoBehaviour {

    Camera cam;

    public GameObject[] barOxygenObjects;
    public float waterLevel = 30.014f;
    public float fogDensityUnder = 0.05f;
    public float fogDensityOver = 0.005f;

    public Color fogColorUnder;
    public Color fogColorOver;

    public bool isUnder;

    void Start ()
    {
        if (cam == null)
        {
            cam = GetComponent<Camera>();
        }

    }
    void Update ()
    {
        // The isUnder checks make each switch happen only once per crossing, not on every frame
        // spent under or above the water.
        if(transform.position.y <= waterLevel && !isUnder)
        {
            RenderSettings.fogColor = fogColorUnder;
            RenderSettings.fogDensity = fogDensityUnder;
            // Under water, the camera clears to a solid color instead of the skybox.
            cam.clearFlags = CameraClearFlags.SolidColor;
            isUnder = true;
            foreach(var go in barOxygenObjects)
            {
                go.SetActive(true);
            }
        }

        if (transform.position.y > waterLevel && isUnder)
        {
            RenderSettings.fogColor = fogColorOver;
            RenderSettings.fogDensity = fogDensityOver;
            cam.clearFlags = CameraClearFlags.Skybox;
            isUnder = false;
            foreach (var go in barOxygenObjects)
            {
                go.SetActive(false);
            }
        }
    }
}
