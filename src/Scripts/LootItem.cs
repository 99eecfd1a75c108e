/*
 * Holds the data for a pickup: its item type, the SpawnItems that owns it (set by that spawner's
 * Awake), stat amounts and two flags. It has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Networking;

public class LootItem : MonoBehaviour
{
    public ItemType type = ItemType.HealthPack;
    public SpawnItems parentSI;

    public int healingAmount = 20;
    public int energyAmount = 10;
    public int fulnessAmount = 20;
    public int oxygenAmount = 0;
    public int waterAmount = 0;

    public bool isFinite = true;

    public bool isEventTrigger;
}
