/*
 * While the player is inside the trigger and the glasses object is inactive, deals damage every
 * slowRepeatRate seconds that falls off with the squared distance to the zone's center. On entry
 * and exit it also shows and hides an optional green screen overlay.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RadiationZone : MonoBehaviour
{
    public float slowRepeatRate = 1;
    public float mult = 1;
    public bool isPlayerInZone = false;

    public float distanceSqr;
    public float damage;

    public GameObject greenScreen;

    void Start()
    {
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
    }

    void Update()
    {
    }

    void SlowUpdate()
    {
        // No damage is dealt while paused or while GameController's glasses object is active in
        // the hierarchy.
        if (Time.timeScale > 0 && isPlayerInZone && !GameController.Instance.glasses.activeInHierarchy)
        {
            distanceSqr = Vector3.SqrMagnitude(transform.position - GameController.Instance.playerTrf.position);
            // A squared distance below 1 is raised to 1, so the damage is capped at mult. For
            // example, mult 4 at 2 units gives 4 / 4 = 1 health per tick.
            if (distanceSqr < 1f)
            {
                distanceSqr = 1f;
            }
            damage = mult / distanceSqr;
            GameController.Instance.playerData.ChangeHealth(-damage);
        }
    }
    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {

            isPlayerInZone = true;
            // The overlay is shown only if the glasses are off at the moment of entry. It is not
            // updated if the glasses change while the player is inside.
            if (!GameController.Instance.glasses.activeInHierarchy && greenScreen != null)
            {
                greenScreen.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            isPlayerInZone = false;
            if (greenScreen != null)
            {
                greenScreen.SetActive(false);
            }
        }
    }
}
