/*
 * One inventory button that can be clicked to act on its item or dragged to another panel. A drag
 * moves a clone, not this button: OnBeginDrag copies it into the static itemBeingDragged. The
 * clone is prepared at the end of the frame, and only after that does OnDrag move it with the
 * pointer. A panel's OnDrop receives the clone through InventoryPanel.OnDrop. In OnEndDrag, a
 * clone still under its start parent was not taken by any panel and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler  {
    /// <summary>
    /// Holds the clone for the length of a drag and is read by panels in OnDrop; it is null when no
    /// drag is in progress.
    /// </summary>
    public static InventoryItem itemBeingDragged = null;

    private InventoryPanel _parentInventory;
    public InventoryPanel parentInventory{
        get{
            // Unless a panel assigns it, the owner is resolved lazily from the nearest
            // InventoryPanel above this object.
            if(_parentInventory == null){
                _parentInventory = GetComponentInParent<InventoryPanel>();
            }
            return _parentInventory;
        }
        set{
            _parentInventory = value;
        }
    }

    public ItemType type;

    private ItemUsingType _usingType = ItemUsingType.NotSet;
    public ItemUsingType usingType
    {
        get {
            // NotSet means not yet read, so the first access looks the type up in ItemsSetup; a
            // type missing there throws.
            if (_usingType == ItemUsingType.NotSet)
            {
                _usingType = ItemsSetup.Instance.itemsDictionary[type].usingType;
            }
            return _usingType; 
        }
        set { _usingType = value; }
    }

    private int _count = 0;
    public int count
    {
        get { return _count; }
        set {
            // The label changes on every assignment, so setting count needs a Text component under
            // this object.
            countText.text = value.ToString();
            _count = value;
        }
    }

    private bool _showCount = false;
    public bool showCount
    {
        get { return _showCount; }
        set
        {
            countText.enabled = value;
            _showCount = value;
        }
    }
    public bool showCountOnStart = true;
    private Text _countText;
    public Text countText
    {
        get {
            if (_countText == null)
            {
                _countText = GetComponentInChildren<Text>();
            }
            return _countText;
        }
    }

    public Vector3 startPosition;
    public Transform startParent;
    
    private CanvasGroup _canvasGroup;
    public CanvasGroup canvasGroup {
        get {
            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    /// <summary>
    /// Static, so every item shares one floating parent, created on first access under the first
    /// Canvas found.
    /// </summary>
    private static Transform _floatingParent;
    public static Transform floatingParent
    {
        get
        {
            if (_floatingParent == null)
            {
                Canvas canvas = FindObjectOfType<Canvas>();
                GameObject floatParentGO = new GameObject("floatingParent");
                floatParentGO.transform.SetParent(canvas.transform, false);
                floatParentGO.AddComponent<RectTransform>();

                _floatingParent = floatParentGO.transform;
            }
            return _floatingParent;
        }
    }
    /// <summary>
    /// Shared flag that holds pointer movement back until the clone has been prepared.
    /// </summary>
    public static bool canDrag;
    public ItemStats itemStats;

    void Start()
    {
        showCount = showCountOnStart;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The source grid's layout is paused so the clone added beside the original does not shift
        // the other buttons.
        parentInventory.gridLayoutGroup.enabled = false;

        // The clone starts in the same parent, at the same scale and position as this button.
        itemBeingDragged = Instantiate(this);
        itemBeingDragged.transform.SetParent(transform.parent);
        itemBeingDragged.transform.localScale = transform.localScale;
        itemBeingDragged.transform.position = transform.position;

        // Started by name as a string, so renaming PrepareToDrag breaks this call.
        StartCoroutine("PrepareToDrag");
        Debug.Log("BeginDrag : " + gameObject.name);
    }

    IEnumerator PrepareToDrag()
    {
        // Preparing the clone waits until the end of the frame. Until then canDrag stays false and
        // OnDrag does not move it.
        yield return new WaitForEndOfFrame();
        itemBeingDragged.MakeItemFloating();
        canDrag = true;
    }
    public void MakeItemFloating()
    {
        // The clone records its starting parent, which OnEndDrag compares against to tell whether
        // a panel took it.
        startPosition = transform.position;
        startParent = transform.parent;
        // Otherwise the clone under the pointer would catch the raycast, and the panel beneath
        // would not get OnDrop.
        canvasGroup.blocksRaycasts = false;
        Debug.Log("PrepareToDrag : " + gameObject.name);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (canDrag)
        {
            itemBeingDragged.transform.position = new Vector3(eventData.position.x, eventData.position.y);
        }
        Debug.Log("OnDrag : " + gameObject.name + ";\ncanDrag = " + canDrag);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Layout resumes on the source panel, which lays its buttons out again.
        parentInventory.gridLayoutGroup.enabled = true;
        canDrag = false;

        if(itemBeingDragged != null)
        {
            // A panel that accepted the clone has reparented it. An unchanged parent means the
            // drop was refused or missed, so the clone is thrown away.
            if (itemBeingDragged.transform.parent == itemBeingDragged.startParent)
            {
                // Dragging out of any panel other than the backpack onto nothing also calls that
                // panel's RemoveItem. For example, a hot-panel button dragged to empty space is
                // removed. The backpack's contents follow the gathered counters instead.
                if (!(itemBeingDragged.parentInventory is InventoryBackpack))
                {
                    itemBeingDragged.parentInventory.RemoveItem(itemBeingDragged);
                }
                Destroy(itemBeingDragged.gameObject);
            }
            itemBeingDragged = null;
        }
    }

    public void ItemClick()
    {
        // None, NotSet and any other value fall to the default and do nothing.
        switch (usingType)
        {
            case ItemUsingType.Eat:
                Eat();
                break;
            case ItemUsingType.Use:
                Use();
                break;
            case ItemUsingType.Equip:
                Equip();
                break;
            case ItemUsingType.PlayPhrase:
                PlayPhrase();
                break;
            default:
                break;
        }
    }

    public void Eat()
    {
        GameController.Instance.Eat(type);
    }

    public void Use()
    {
        GameController.Instance.UseItem(type);
    }

    public void Equip()
    {
        GameController.Instance.Equip(type);
    }

    public void PlayPhrase()
    {
        GameController.Instance.PlayItemPhrase(type);
    }
}
