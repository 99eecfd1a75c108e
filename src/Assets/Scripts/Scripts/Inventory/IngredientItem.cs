/*
 * Shows one recipe ingredient as an icon and a held/needed count, such as 3/5. Set stores the
 * ingredient, looks up its sprite and redraws the text. The count property reads the backpack's
 * dictionary and gives 0 for an absent type, so isEnough compares that held number with the needed
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngredientItem : MonoBehaviour
{
    public Image icon;
    public Text countText;
    public CraftingIngredient ingredient;

    // How many of this ingredient the backpack holds
    public int count
    {
        get
        {
            if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type))
            {
                return InventoryBackpack.Instance.itemsDictionary[ingredient.type].count;
            }
            return 0;
        }
    }

    public bool isEnough
    {
        get { return count >= ingredient.count; }
    }

    public void Set(CraftingIngredient ingr)
    {
        ingredient = ingr;
        icon.sprite = ItemsSetup.Instance.GetItemSprite(ingr.type);
        UpdateCount();
    }

    public void UpdateCount()
    {
        countText.text = count + "/" + ingredient.count;
    }
}
