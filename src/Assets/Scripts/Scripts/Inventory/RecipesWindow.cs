/*
 * Recipe list window that builds one RecipeItem button per recipe in ItemsSetup. Each button is
 * tinted by whether the backpack holds enough of every ingredient. The list is built on the first
 * enable after Start has run. Every enable then selects the first recipe and refreshes the tints.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RecipesWindow : MonoBehaviour {
    private static RecipesWindow _instance;
    public static RecipesWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipesWindow>();
            }
            return _instance;
        }
    }

    public GameObject recipeItemPrefab;
    public Transform recipesGridTrf;
    public List<RecipeItem> recipeItems;
    private bool isStarted = false;
    private bool isInitialized = false;

    public Color activeColor = Color.white;
    public Color inactiveColor = Color.gray; 

    void Start()
    {
        // Unity runs OnEnable before Start on first activation, so the list is not built then; it
        // is built on a later enable.
        isStarted = true;
    }

    void OnEnable()
    {
        if (!isInitialized && isStarted)
        {
            recipeItems = new List<RecipeItem>();
            foreach (CraftingRecipe recipe in ItemsSetup.Instance.recipes)
            {
                // Each button gets its recipe and shows the result's display name, which is also
                // prefixed to its object name.
                RecipeItem recipeItem = Instantiate(recipeItemPrefab).GetComponent<RecipeItem>();
                recipeItem.craftingRecipe = recipe;
                recipeItem.transform.SetParent(recipesGridTrf, false);
                recipeItem.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
                recipeItem.name = recipeItem.text.text + recipeItem.name;
                recipeItems.Add(recipeItem);
            }
            isInitialized = true;
        }
        if (recipeItems != null && recipeItems.Count > 0)
        {
            // Shows the first recipe in RecipeDetails each time the window is enabled.
            recipeItems.First().ItemClick();
        }
        UpdateAvailability();
    }

    public void UpdateAvailability()
    {
        foreach(RecipeItem recipeItem in recipeItems)
        {
            bool isCraftable = true;
            foreach(CraftingIngredient ingredient in recipeItem.craftingRecipe.ingredients)
            {
                // An ingredient is short when the backpack has no button for its type or fewer
                // units than needed. For example, needing 3 Wood with 2 in the backpack greys the
                // recipe out.
                if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type)
                    || ingredient.count > InventoryBackpack.Instance.itemsDictionary[ingredient.type].count)
                {
                    isCraftable = false;
                    break;
                }
            }
            ColorBlock colorBlock = recipeItem.button.colors;
            colorBlock.normalColor = isCraftable ? activeColor : inactiveColor;
            // Highlighted is set equal to normal so hovering keeps the availability colour.
            colorBlock.highlightedColor = colorBlock.normalColor;
            recipeItem.button.colors = colorBlock;
        }
    }
}
