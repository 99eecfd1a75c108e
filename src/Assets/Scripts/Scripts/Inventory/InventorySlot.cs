/*
 * Drop target for InventoryDragHandler drags. An empty slot takes the dragged object as its child,
 * and an occupied one passes both objects to JoinItems, which only logs them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IDropHandler {

    /// <summary>
    /// The first child counts as the slot's item; null when the slot has no children.
    /// </summary>
    public GameObject item
    {
        get {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (!item)
        {
            Debug.Log("itemBeingDragged - " + InventoryDragHandler.itemBeingDragged.name);
            InventoryDragHandler.itemBeingDragged.transform.SetParent(transform);
        }
        else
        {
            JoinItems(item, InventoryDragHandler.itemBeingDragged);
        }
    }

    void JoinItems(GameObject go1, GameObject go2)
    {
        Debug.Log("Do join of " + go1 + " + " + go2);
    }
}
