using UnityEngine;

/// <summary>
/// A seeded plant's loot counts grow as it ripens, while the bCorn prefab keeps 1.
/// </summary>
public class TreeController : MonoBehaviour
{
    // What a melee hit gathers: each ingredient, count times
    public CraftingRecipe loot;
}
