/*
 * Sets the text of this GameObject's UI Text component once, when the object starts, to a display
 * label chosen by the item type of the linked inventory item. Each item type listed in the switch
 * maps to a fixed label, and any other type leaves the text as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemNameRes : MonoBehaviour
{
    /// <summary>
    /// The inventory item whose type picks the label. It must be assigned before Start runs,
    /// because Start reads inv.type without a null check.
    /// </summary>
    public InventoryItem inv;
    /// <summary>
    /// The label is set once, in Start, so a later change to inv.type does not update the text.
    /// Every branch calls GetComponent&lt;Text&gt;(), so the GameObject must carry a UI Text
    /// component.
    /// </summary>
    void Start()
    {
        // The switch has no default branch. A type not listed here keeps whatever text the
        // component already had, for example text set in the editor.
        switch (inv.type)
        {
            case ItemType.Fists:
                // Fists get an empty label, so no name is shown for the bare-hands slot.
                gameObject.GetComponent<Text>().text = string.Empty;
                break;

            case ItemType.PickAxe:
                gameObject.GetComponent<Text>().text =  "Pick Axe";
                break;

            case ItemType.Knife:
                gameObject.GetComponent<Text>().text = "Knife";
                break;

            case ItemType.Axe:
                gameObject.GetComponent<Text>().text = "Axe";
                break;

            case ItemType.Club:
                // The label text does not repeat the enum name: Club is shown as "Stone Axe".
                gameObject.GetComponent<Text>().text = "Stone Axe";
                break;
            case ItemType.Sword:
                gameObject.GetComponent<Text>().text = "Sword";
                break;

            case ItemType.Bow:
                gameObject.GetComponent<Text>().text = "Bow";
                break;

            case ItemType.Arrow:
                gameObject.GetComponent<Text>().text = "Arrow";
                break;

            case ItemType.FishingPole:
                gameObject.GetComponent<Text>().text = "Fishing Pole";
                break;

            case ItemType.FirstAidAdd:
                // Labels are written as they should appear on screen, including their casing, so
                // FirstAidAdd is shown as "First AID".
                gameObject.GetComponent<Text>().text = "First AID";
                break;
            case ItemType.Fish:
                gameObject.GetComponent<Text>().text = "Fish";
                break;
            case ItemType.Meat:
                gameObject.GetComponent<Text>().text = "Meat";
                break;
            case ItemType.FriedMeat:
                gameObject.GetComponent<Text>().text = "Fried Meat";
                break;
            case ItemType.HealPotion:
                gameObject.GetComponent<Text>().text = "Heal Potion";
                break;
            case ItemType.Wood:
                gameObject.GetComponent<Text>().text = "Wood";
                break;
            case ItemType.Stone:
                gameObject.GetComponent<Text>().text = "Stone";
                break;
            case ItemType.Iron:
                gameObject.GetComponent<Text>().text = "Iron";
                break;
            case ItemType.Flower:
                gameObject.GetComponent<Text>().text = "Flower";
                break;
            case ItemType.Bottle:
                // Bottle is shown as "Water" rather than by its enum name.
                gameObject.GetComponent<Text>().text = "Water";
                break;
            case ItemType.Campfire:
                gameObject.GetComponent<Text>().text = "Campfire";
                break;
            case ItemType.Flint:
                gameObject.GetComponent<Text>().text = "Flint";
                break;
            case ItemType.Charcoal:
                gameObject.GetComponent<Text>().text = "Charcoal";
                break;
            case ItemType.SunflowerSeed:
                // The three seed types are labelled with the plant name alone, without the word
                // "seed": SunflowerSeed becomes "Sunflower".
                gameObject.GetComponent<Text>().text = "Sunflower";
                break;
            case ItemType.CornSeed:
                gameObject.GetComponent<Text>().text = "Corn";
                break;
            case ItemType.CarrotSeed:
                gameObject.GetComponent<Text>().text = "Carrot";
                break;
            case ItemType.Oil:
                gameObject.GetComponent<Text>().text = "Oil";
                break;
            case ItemType.AnimalSkin:
                gameObject.GetComponent<Text>().text = "Animal Skin";
                break;
            case ItemType.Fiber:
                gameObject.GetComponent<Text>().text = "Fiber";
                break;
            case ItemType.BFloor:
                // The B-prefixed building types get short labels. BWallWD and BWallWW are not
                // labelled as walls but as "Door" and "Window".
                gameObject.GetComponent<Text>().text = "Floor";
                break;
            case ItemType.BRoof:
                gameObject.GetComponent<Text>().text = "Roof";
                break;
            case ItemType.BWall:
                gameObject.GetComponent<Text>().text = "Wall";
                break;
            case ItemType.BWallWD:
                gameObject.GetComponent<Text>().text = "Door";
                break;
            case ItemType.BWallWW:
                gameObject.GetComponent<Text>().text = "Window";
                break;
            case ItemType.BTable:
                // The three table sizes map in this order: BTable is "Big Table", BTableM is
                // "Table" and BTableS is "Small Table".
                gameObject.GetComponent<Text>().text = "Big Table";
                break;
            case ItemType.BTableM:
                gameObject.GetComponent<Text>().text = "Table";
                break;
            case ItemType.BTableS:
                gameObject.GetComponent<Text>().text = "Small Table";
                break;
            case ItemType.BStair:
                gameObject.GetComponent<Text>().text = "Stair";
                break;
            case ItemType.BBed:
                gameObject.GetComponent<Text>().text = "Bed";
                break;
            case ItemType.BBox:
                gameObject.GetComponent<Text>().text = "Box";
                break;
        }
    }

}
