/*
 * Controls one item object: it links that item's LootItem back to this spawner, and after the item
 * is hidden through SetActive(false) it counts down a respawn timer and shows the item again.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SpawnItems : MonoBehaviour
{
    public GameObject itemGO;
    public bool doRespawn = true;
    public float respawnTimerBase = 90;
    public float randomModifier = 10;
    private float _respawnTimer;
    bool itemTaken;

    void Awake ()
    {
        _respawnTimer = respawnTimerBase;
        LootItem li = itemGO.GetComponent<LootItem>();
        if (li != null)
        {
            li.parentSI = this;
        }

    }
	
	void Update ()
    {
        if (itemTaken && doRespawn)
        {
            // The timer counts down only while the item is taken.
            _respawnTimer -= Time.deltaTime;

        }

        if (doRespawn && _respawnTimer <= 0)
        {
            // The next delay is respawnTimerBase plus a random 0..randomModifier, for example 90 +
            // 0..10 seconds.
            _respawnTimer = respawnTimerBase + Random.Range(0, randomModifier);
            SetActive(true);
        }
	}

    /// <summary>
    /// Showing or hiding the item also marks it as not taken or taken.
    /// </summary>
    public void SetActive(bool on)
    {
        itemGO.SetActive(on);
        itemTaken = !on;
    }
}
