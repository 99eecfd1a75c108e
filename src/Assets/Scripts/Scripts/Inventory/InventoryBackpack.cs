/*
 * Keeps the backpack panel's item buttons in step with the player's gathered counters.
 * UpdateItemsCount reads counterGathered, treating each index as an ItemType value. Each type
 * whose counter differs from its button's count, or that has a positive counter but no button yet,
 * is passed to UpdateItemCount. That method adjusts the button, destroys it, or builds a new one
 * from the item prefab and ItemsSetup data. Drops and direct adds do nothing here, so the
 * backpack's contents come from the counters rather than from dragging.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryBackpack : InventoryPanel
{
    private static InventoryBackpack _instance;
    public GameObject itemPrefab;

    public static InventoryBackpack Instance
    {
        get
        {
            // The scene is searched only while the cache is null, so later calls reuse the
            // backpack found the first time.
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryBackpack>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Empty override: a drop onto the backpack adds nothing, whereas the base handler would
    /// forward the dragged clone to AddItem.
    /// </summary>
    public override void OnDrop(PointerEventData eventData)
    {
    }

    public override void AddItem(InventoryItem incomingItem)
    {
    }

    public override void RemoveItem(InventoryItem item)
    {
        // Only items this panel owns are removed, so passing an item from another panel leaves the
        // backpack unchanged.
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
            // Stacks shrink by one, and the button is destroyed only when the last unit goes:
            // count 3 becomes 2, while count 1 removes the entry.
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

    /// <summary>
    /// Builds a button with only its type and icon set; it is neither parented nor registered in
    /// itemsDictionary.
    /// </summary>
    public InventoryItem InstantiateItem(ItemType type)
    {
        InventoryItem newItem = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        newItem.type = type;
        ItemStats itemStats = ItemsSetup.Instance.itemsDictionary[type];
        Image itemImage = newItem.GetComponentInChildren<Image>();
        itemImage.sprite = itemStats.inventoryItemSprite;
        return newItem;
    }

    public void UpdateItemCount(ItemType type, int count)
    {
        InventoryItem invItem;
        if (itemsDictionary.ContainsKey(type))
        {
            invItem = itemsDictionary[type];
            // A count of zero or below drops the entry and queues the button's destruction.
            if (count <= 0)
            {
                itemsDictionary.Remove(type);
                Destroy(invItem.gameObject);
            }
            invItem.count = count;
        }
        else
        {
            // A type with no button yet gets one from the prefab, filled from its ItemStats and
            // registered through AddItemButton.
            invItem = Instantiate(itemPrefab).GetComponent<InventoryItem>();
            invItem.type = type;
            ItemStats itemStats = ItemsSetup.Instance.itemsDictionary[type];
            invItem.count = count;
            invItem.showCount = itemStats.showCount;
            invItem.usingType = itemStats.usingType;
            invItem.name = itemStats.itemName + invItem.gameObject.name;
            // The icon is the first Image not on the item's root object, so an Image on the root
            // itself is skipped.
            Image itemImage = invItem.GetComponentsInChildren<Image>().First(img => img.gameObject != invItem.gameObject);
            itemImage.sprite = itemStats.inventoryItemSprite;
            invItem.itemStats = itemStats;
            AddItemButton(invItem);
        }
    }

    public void UpdateItemsCount()
    {
        // Each index of counterGathered is read as an ItemType value, so the list must follow the
        // enum's order.
        int itemsCount = GameController.Instance.playerData.counterGathered.Count;
        var existedItems = new List<ItemType>();
        for (int i = 0; i < itemsCount; i++)
        {
            if (GameController.Instance.playerData.counterGathered[i] > 0)
            {
                existedItems.Add((ItemType)i);
            }
        }

        var dictItems = items.Select(ii=>ii.type).ToList();
        var notAdded = existedItems.Except(dictItems).ToList();

        // Counter 5 with a button showing 3 updates the button to 5, and counter 0 with a button
        // showing 2 removes it.
        var changedItems = items.Where(ii=>GameController.Instance.playerData.counterGathered[(int)ii.type]!=ii.count).Select(ii=>ii.type).ToList();
        changedItems.AddRange(notAdded);
        foreach (var type in changedItems)
        {
            int count = GameController.Instance.playerData.counterGathered[(int)type];
            UpdateItemCount(type, count);
        }
    }
}
