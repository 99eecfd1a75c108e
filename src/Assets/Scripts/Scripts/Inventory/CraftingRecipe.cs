/// <summary>
/// A result item and the typed ingredient counts it needs.
/// </summary>
[System.Serializable]
public class CraftingRecipe
{
    public ItemType result;
    public CraftingIngredient[] ingredients;
}

[System.Serializable]
public class CraftingIngredient
{
    public ItemType type;
    public int count = 1;
}
