/*
 * Quick-access panel holding up to maxHotItemsCount distinct item types dragged from the backpack.
 * It accepts only eat, use and equip items, each type at most once. UpdateItemsCount refreshes the
 * counts from the player's gathered counters and removes a button whose counter has reached zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryHotPanel : InventoryPanel
{
    private static InventoryHotPanel _instance;

    public static InventoryHotPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryHotPanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Compared with the number of registered types, so with 4 a fifth distinct type is refused.
    /// </summary>
    public int maxHotItemsCount = 4;

    public override void AddItem(InventoryItem incomingItem) // incomingItem is the same as itemBeingDragged which is a prefab in other type of inventory 
    {
        // Each of the three using types qualifies only when the clone was dragged out of the
        // backpack.
        if (incomingItem.usingType == ItemUsingType.Eat && incomingItem.parentInventory is InventoryBackpack
            || incomingItem.usingType == ItemUsingType.Use && incomingItem.parentInventory is InventoryBackpack
            || incomingItem.usingType == ItemUsingType.Equip && incomingItem.parentInventory is InventoryBackpack)
        {
            if (itemsDictionary.Count < maxHotItemsCount && !itemsDictionary.ContainsKey(incomingItem.type))
            {
                AddItemButton(incomingItem);
            }
        }
    }

    public override void RemoveItem(InventoryItem item)
    {
        if (item.parentInventory == this)
        {
            RemoveItem(item.type);
        }
    }

    public override void RemoveItem(ItemType type)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            InventoryItem customInventoryItem = itemsDictionary[type];
            itemsDictionary.Remove(type);
            Destroy(customInventoryItem.gameObject);
        }
    }

    public void UpdateItemCount(ItemType type, int count)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            InventoryItem invItem = itemsDictionary[type];
            // Unity objects compare equal to null once destroyed, so an entry whose button is
            // already gone is skipped.
            if (invItem != null)
            {
                invItem.count = count;
            }
        }
    }

    public void UpdateItemsCount()
    {
        foreach (InventoryItem item in items)
        {
            // The counter index is the ItemType value cast to int.
            int newCount = GameController.Instance.playerData.counterGathered[(int)item.type];
            if (newCount > 0)
            {
                item.count = newCount;
            }
            else
            {
                RemoveItem(item);
                Destroy(item.gameObject);
            }
        }
    }
}
