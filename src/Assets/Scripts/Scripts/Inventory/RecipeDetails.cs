/*
 * Detail view for one crafting recipe. Set shows the result icon and fills the child
 * IngredientItem rows. Craft asks the game controller to craft only when every shown ingredient
 * reports enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour
{
    private static RecipeDetails _instance;

    public static RecipeDetails Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipeDetails>();
            }
            return _instance;
        }
    }

    public Image icon;

    private IngredientItem[] _ingredients;
    public IngredientItem[] ingredients
    {
        get {
            if (_ingredients == null)
            {
                _ingredients = GetComponentsInChildren<IngredientItem>();
            }
            return _ingredients;
        }
    }

    public CraftingRecipe recipe;

    public void Set(CraftingRecipe rcp)
    {
        recipe = rcp;
        icon.sprite = ItemsSetup.Instance.GetItemSprite(rcp.result);
        // Rows beyond the recipe's ingredient count are hidden, so with 4 rows a 2-ingredient
        // recipe shows rows 0 and 1 only.
        for (int i = 0; i < ingredients.Length; i++)
        {
            if (i < rcp.ingredients.Length)
            {
                ingredients[i].gameObject.SetActive(true);
                ingredients[i].Set(rcp.ingredients[i]);
            }
            else
            {
                ingredients[i].gameObject.SetActive(false);
            }
        }
    }

    public void UpdateCount()
    {
        // Loops over the recipe's ingredients, so a recipe must be set and must not have more
        // ingredients than there are rows.
        for (int i = 0; i < recipe.ingredients.Length; i++)
        {
            ingredients[i].UpdateCount();
        }
    }

    public void Craft()
    {
        if (CheckCanCraft())
        {
            GameController.Instance.CraftItem(recipe);
        }
    }

    public bool CheckCanCraft()
    {
        // Stops at the first short ingredient; an empty ingredient list counts as craftable.
        bool allEnough = true;
        for (int i = 0; i < recipe.ingredients.Length; i++)
        {
            if (!ingredients[i].isEnough)
            {
                allEnough = false;
                break;
            }
        }
        return allEnough;
    }
}
