/*
 * Equipped panel that accepts only equip-type items dragged from the backpack and keeps at most
 * one item per item class. On a drop, the base handler first offers the dragged clone to AddItem.
 * The weapon is then switched to the clone's type through the game controller, whether or not the
 * add was accepted.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryEquipped : InventoryPanel
{
    private static InventoryEquipped _instance;

    public static InventoryEquipped Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryEquipped>();
            }
            return _instance;
        }
    }

    public override void OnDrop(PointerEventData eventData)
    {
        base.OnDrop(eventData);
        if (InventoryItem.itemBeingDragged != null)
        {
            GameController.Instance.playerWeapons.ChangeWeaponTo(InventoryItem.itemBeingDragged.type);
        }
    }

    public override void AddItem(InventoryItem incomingItem) // incomingItem is the same as itemBeingDragged which is a prefab in other type of inventory 
    {
        if (incomingItem.usingType == ItemUsingType.Equip && incomingItem.parentInventory is InventoryBackpack)
        {
            // An equipped item of the same class is removed first, so dropping a second weapon
            // replaces the first.
            if (itemsDictionary.Values.Any(i => i.itemStats.itemClass == incomingItem.itemStats.itemClass))
            {
                InventoryItem item = itemsDictionary.Values.First(i => i.itemStats.itemClass == incomingItem.itemStats.itemClass);
                RemoveItem(item);
            }
            // Equipped buttons hide their count.
            incomingItem.showCount = false;
            AddItemButton(incomingItem);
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
            // Nothing stacks here: removal drops the entry and destroys the button whatever its
            // count.
            itemsDictionary.Remove(type);
            Destroy(customInventoryItem.gameObject);
        }
    }
}
