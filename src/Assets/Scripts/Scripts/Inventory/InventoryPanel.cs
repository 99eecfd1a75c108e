/*
 * Base for the inventory panels. It keeps a map from item type to button and forwards drops of the
 * dragged clone to the subclass's AddItem. It also supplies AddItemButton, which moves a button
 * into the panel and registers it. Subclasses decide what they accept and how removal works.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class InventoryPanel : MonoBehaviour, IDropHandler {
    /// <summary>
    /// Static field shared by all subclasses, so Instance returns whichever panel of any kind the
    /// first search finds.
    /// </summary>
    private static InventoryPanel _instance;
    public static InventoryPanel Instance{
        get{
            if(_instance == null){
                _instance = FindObjectOfType<InventoryPanel>();
            }
            return _instance;
        }
    }

    private Dictionary<ItemType, InventoryItem> _itemsDictionary;
    public Dictionary<ItemType, InventoryItem> itemsDictionary
    {
        get
        {
            if (_itemsDictionary == null)
            {
                // Built once from the buttons present at first access; two children of the same
                // type would make Add throw.
                InventoryItem[] itemsList = GetComponentsInChildren<InventoryItem>();
                _itemsDictionary = new Dictionary<ItemType, InventoryItem>();
                foreach (InventoryItem item in itemsList)
                {
                    _itemsDictionary.Add(item.type, item);
                }
            }
            return _itemsDictionary;
        }
    }

    private List<InventoryItem> _items;
    public List<InventoryItem> items
    {
        get {
            if (_items == null)
            {
                // Also a snapshot from first access: AddItemButton and the panels' RemoveItem
                // change only itemsDictionary, not this list.
                _items = GetComponentsInChildren<InventoryItem>().ToList();
            }
            return _items;
        }
    }
    
    private GridLayoutGroup _gridLayoutGroup;
    public GridLayoutGroup gridLayoutGroup
    {
        get
        {
            if (_gridLayoutGroup == null)
            {
                _gridLayoutGroup = GetComponent<GridLayoutGroup>();
            }
            return _gridLayoutGroup;
        }
        set { _gridLayoutGroup = value; }
    }


    public virtual void OnDrop(PointerEventData eventData)
    {
        // Null when the drop does not come from an InventoryItem drag.
        if(InventoryItem.itemBeingDragged != null)
        {
            AddItem(InventoryItem.itemBeingDragged);
        }
    }

    public abstract void AddItem(InventoryItem incomingItem);

    public virtual void AddItemButton(InventoryItem incomingItem)
    {
        // Passing false keeps the button's local layout values, so the grid places it like its
        // siblings.
        incomingItem.transform.SetParent(transform, false);
        incomingItem.parentInventory = this;
        incomingItem.canvasGroup.blocksRaycasts = true;
        // Add throws when the type is already registered, so each panel holds at most one button
        // per type.
        itemsDictionary.Add(incomingItem.type, incomingItem);
    }

    public abstract void RemoveItem(InventoryItem item);
    public abstract void RemoveItem(ItemType type);
}
