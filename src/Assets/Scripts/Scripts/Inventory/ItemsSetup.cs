/*
 * Item definitions: enums for item class, weapon id, item type and how an item is used, plus the
 * per-item ItemStats record. ItemsSetup is the scene object that holds the stats arrays and
 * crafting recipes. Other inventory code looks items up by ItemType through itemsDictionary and
 * GetItemSprite.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ItemClass
{
    Weapon,
    Food,
    Accessory,
    Coin
}

/// <summary>
/// Declared in its own order, so these values do not match the weapon entries of ItemType; Pipe is
/// 2 here but 0 there.
/// </summary>
public enum WeaponID
{
    Shotgun,
    Revolver,
    Pipe,
    Knife,
    Bayonet,
    Rifle,
    AK47,
    RocketLauncher,
    None,
    Crossbow,
    Crowbar
}

/// <summary>
/// Values serve as indexes into the player's gathered counters, so inserting or reordering entries
/// shifts which counter each type reads.
/// </summary>
public enum ItemType
{
    //Weapon
    Pipe,
    Revolver,
    Shotgun,
    Knife,
    Bayonet,
    Rifle,
    AK47,
    RocketLauncher,
    Crossbow,
    Crowbar,

    //Food
    GoldenWaffle,
    IceCream,
    Cake,
    HamburgerWithFries,
    ColaCoffee,
    NDFruit,
    Water,

    //Accessory
    Goggles,

    //Others
    Coin1,
    BigCoins,
    Key1,
    Key2,
    Key3,
    Key4,
    BrainHalfPieces,
    OneBrainPartPieces,
    Brain,
    PipeBroken,
    RebarForCement,
    FireAxe,
    Pipes,
    RepairCement,
    RebarStack,
    DynamiteStack,
    Carrot,
    GoldCarrot,
    RedBerry,
    PipesForTripleBarrel,
    TripleBarrel,

    //Survival
    Wood,
    Stone,
    Iron,
    Flower,
    Bottle,
    Campfire,
    AnimalSkin,
    Charcoal,
    Flint,
    Fiber,
    CornSeed,
    SunflowerSeed,
    CarrotSeed,
    Oil,
    FirstAidAdd,
    HealPotion,
    HealthPack,
    Meat,
    FriedMeat,
    Fish,

    //Tools
    Fists,
    PickAxe,
    Axe,
    Club,
    Sword,
    Bow,
    Arrow,
    FishingPole,
    Matches,

    //Building
    BFloor,
    BWall,
    BWallWD,
    BWallWW,
    BTable,
    BTableM,
    BTableS,
    BStair,
    BBed,
    BBox,
    BRoof,

    //History
    Sunglasses,
    TownSign,
    Newspaper,
    Radio,
    AntiRadSuit,
    Portal,
    Cave
}

public enum ItemUsingType
{
    Eat,
    Use,
    Equip,
    PlayPhrase,
    None,
    /// <summary>
    /// NotSet is the marker InventoryItem uses for a using type not yet read from these stats.
    /// </summary>
    NotSet
}

[System.Serializable]
public class ItemStats
{
    public ItemClass itemClass;
    public ItemType type;
    public string itemName;
    public int countOnStart = 1;
    /// <summary>
    /// Copied onto a backpack button when UpdateItemCount creates it.
    /// </summary>
    public bool showCount = true;
    public ItemUsingType usingType;
    public bool hasMessageAfterLoot;
    public bool oneTimeMessageAfterLoot;
    public string messageAfterLoot;
    public bool hasMessageAfterUse;
    public bool oneTimeMessageAfterUse;
    public string messageAfterUse;
    
    public Sprite inventoryItemSprite;
}

public class ItemsSetup : MonoBehaviour {
    private static ItemsSetup _instance;
    public static ItemsSetup Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemsSetup>();
            }
            return _instance;
        }
    }
    public ItemStats[] weapons;
    /// <summary>
    /// Entries here go into the same map as the ItemStats entries.
    /// </summary>
    public FoodStats[] foods;
    public ItemStats[] others;
    private Dictionary<ItemType, ItemStats> _itemsDictionary;
    public Dictionary<ItemType,ItemStats> itemsDictionary
    {
        get
        {
            if (_itemsDictionary == null)
            {
                // Filled once from all three arrays on first access. A type listed twice makes Add
                // throw, and later edits to the arrays are not picked up.
                _itemsDictionary = new Dictionary<ItemType, ItemStats>();
                foreach (ItemStats weaponStats in weapons)
                {
                    _itemsDictionary.Add(weaponStats.type, weaponStats);
                }
                foreach (FoodStats foodStats in foods)
                {
                    _itemsDictionary.Add(foodStats.type, foodStats);
                }
                foreach (ItemStats otherStats in others)
                {
                    _itemsDictionary.Add(otherStats.type, otherStats);
                }
            }
            return _itemsDictionary;
        }
    }

    public CraftingRecipe[] recipes;

    public Sprite GetItemSprite(ItemType type)
    {
        // Throws for a type with no stats entry.
        return itemsDictionary[type].inventoryItemSprite;
    }
}
