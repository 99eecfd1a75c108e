/*
 * Defines a weapon entry and a controller that picks the current weapon by item type and applies
 * melee hits. ChangeWeaponTo stores the index of the entry whose type matches. While the melee
 * trigger is on, a bot that enters it takes the current weapon's damage. A tree that enters it
 * yields its loot ingredients, with one LootTheItem call for each unit of each ingredient's count.
 */
using UnityEngine;

[System.Serializable]
public class Weapon
{
    public ItemType type;
    public int damage = 1;
    public int bulletsMag;
}

public class WeaponController : MonoBehaviour
{
    public Weapon[] weapons;
    public int currentWeapon;
    public GameObject inventoryWindow;
    public Collider meleeTrigger;

    public void ChangeWeaponTo(ItemType type)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].type == type)
            {
                // With duplicate types the last match wins; with no match the index stays as it
                // was.
                currentWeapon = i;
            }
        }
    }

    public void CloseInventory()
    {
        inventoryWindow.SetActive(false);
    }

    public void SwitchMeleeTrigger(bool on)
    {
        meleeTrigger.enabled = on;
    }

    // A swing hits what enters the melee trigger while it is on
    void OnTriggerEnter(Collider other)
    {
        if (!meleeTrigger.enabled) return;

        AnimalBotController bot = other.GetComponent<AnimalBotController>();
        if (bot != null)
        {
            bot.GetHit(weapons[currentWeapon].damage);
        }

        TreeController tree = other.GetComponent<TreeController>();
        if (tree != null)
        {
            foreach (CraftingIngredient ingredient in tree.loot.ingredients)
            {
                for (int i = 0; i < ingredient.count; i++)
                {
                    GameController.Instance.LootTheItem(ingredient.type);
                }
            }
        }
    }
}
