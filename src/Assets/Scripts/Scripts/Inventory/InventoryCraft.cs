/*
 * Holds items dragged into the crafting panel, with one button per type. The first drop of a type
 * moves the dragged clone into this panel. Further drops of that type raise its count by one,
 * capped at the backpack's count for the same type, and discard the clone. Removal lowers the
 * count and destroys the button at the last unit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryCraft : InventoryPanel
{
    private static InventoryCraft _instance;

    public static InventoryCraft Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryCraft>();
            }
            return _instance;
        }
    }

    public override void AddItem(InventoryItem incomingItem)
    {
        if (incomingItem.parentInventory == this) { return; } // object isn't changing inventory
        if (itemsDictionary.ContainsKey(incomingItem.type))
        {
            InventoryItem customItem = itemsDictionary[incomingItem.type];
            // The backpack must hold this type. Its count is the upper limit, so with backpack 2
            // and craft 2 the count stays at 2.
            InventoryItem backpackItem = InventoryBackpack.Instance.itemsDictionary[incomingItem.type];
            if (customItem.count < backpackItem.count)
            {
                customItem.count++;
            }
            Destroy(incomingItem.gameObject);
        }
        else
        {
            // Same steps as AddItemButton, except that SetParent here keeps the object's world
            // position.
            incomingItem.transform.SetParent(transform);
            incomingItem.parentInventory = this;
            incomingItem.canvasGroup.blocksRaycasts = true;
            itemsDictionary.Add(incomingItem.type, incomingItem);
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
            if (customInventoryItem.count > 1)
            {
                customInventoryItem.count--;
            }
            else
            {
                itemsDictionary.Remove(type);
                Destroy(customInventoryItem.gameObject);
            }
        }
    }
}
