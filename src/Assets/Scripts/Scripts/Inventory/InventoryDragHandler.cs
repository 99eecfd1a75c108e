/*
 * Lets a UI object be dragged. While dragged it sits on a temporary parent and follows the
 * pointer, and it snaps back if no drop target has reparented it. InventorySlot reads the static
 * itemBeingDragged in its OnDrop. That works because Unity delivers the drop before OnEndDrag
 * clears the field.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryDragHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler,IDragHandler {

    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    private CanvasGroup _canvasGroup;
    private CanvasGroup canvasGroup{
        get{
            if(_canvasGroup==null){
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    private Transform _floatingParent;
    public Transform floatingParent{
        get{
            if(_floatingParent==null){
                // Created once per handler, three levels above the object, which therefore needs
                // at least three ancestors. This lifts the object out of its slot and grid while
                // it is dragged.
                GameObject floatParentGO = new GameObject("floatingParent");
                floatParentGO.transform.parent = transform.parent.parent.parent;
                _floatingParent = floatParentGO.transform;
            }
            return _floatingParent;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        transform.SetParent(floatingParent);
        // With raycast blocking off, the drop target under the pointer receives the event instead
        // of the dragged object.
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag (PointerEventData eventData)
    {
        transform.position = new Vector3(eventData.position.x, eventData.position.y);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
        canvasGroup.blocksRaycasts = true;

        // If the object is still under the floating parent, no slot took it, so it returns to its
        // start position and parent.
        if (transform.parent == floatingParent)
        {
            transform.position = startPosition;
            transform.SetParent(startParent);
        }
    }
}
