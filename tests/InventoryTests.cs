/*
 * Drives the inventory through the game's own entry points and checks what follows: picking up
 * loot and its respawn, the backpack, hot and equipped panels, using items, placing building
 * pieces, crafting and cooking. Each test calls Play to leave the intro, then acts as the host and
 * player would: trigger contacts through Enter and Exit, drags through Drag, and plain calls on
 * GameController, the panels and the recipe windows. Frames run through Host.Step or Seconds
 * wherever the outcome waits on Update, a timer or a Destroy. Counts come from the backpack's
 * dictionary, where an absent type counts as zero.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>
    /// Looks up the entry a panel shows for a type; a type the panel lacks throws
    /// KeyNotFoundException, so a missing entry fails the test at that point.
    /// </summary>
    static InventoryItem Item(InventoryPanel panel, ItemType type)
    {
        return panel.itemsDictionary[type];
    }

    // The player drags an item and lets it go over target, or over nothing
    static void Drag(InventoryItem item, InventoryPanel target)
    {
        // Calls follow the order of Unity's event system: begin, drag, drop on the panel under the
        // pointer if there is one, then end; with no target only begin, drag and end arrive, as
        // when an item is let go over empty space. A frame runs after begin, as between real
        // pointer events, and another after end, so panel changes made in Update or by Destroy are
        // in place before the caller checks.
        var pointer = new PointerEventData { position = new Vector2(5f, 5f) };
        item.OnBeginDrag(pointer);
        Host.Step();
        item.OnDrag(pointer);
        if (target != null) target.OnDrop(pointer);
        item.OnEndDrag(pointer);
        Host.Step();
    }

    /// <summary>
    /// Enter(player, stone) tells the player's collider that the stone came into its trigger, which
    /// is expected to show the loot button. LootTheItem with no argument takes what is in range;
    /// after one frame the stone is destroyed, and Unity's == reports a destroyed object as null,
    /// hence stone == null rather than Assert.Null.
    /// </summary>
    [Fact]
    public void LootInRangeIsPickedUpIntoTheBackpackAndJournal()
    {
        Play();
        GameObject stone = GameObject.Find("Stone");
        Enter(player, stone);
        Assert.True(gc.LootButton.activeSelf);
        gc.LootTheItem();
        Host.Step();
        Assert.Equal(1, Count(ItemType.Stone));
        Assert.Contains("You picked up a Stone", gc.lootJournal.text.text);
        Assert.True(stone == null);
        Assert.False(gc.LootButton.activeSelf);
    }

    /// <summary>
    /// Leaving the trigger clears what is in range: the button hides and a later LootTheItem picks
    /// up nothing, so the count stays at zero.
    /// </summary>
    [Fact]
    public void LootOutOfRangeHidesTheButton()
    {
        Play();
        GameObject stone = GameObject.Find("Stone");
        Enter(player, stone);
        Exit(player, stone);
        Assert.False(gc.LootButton.activeSelf);
        gc.LootTheItem();
        Assert.Equal(0, Count(ItemType.Stone));
    }

    /// <summary>
    /// Unlike the stone, the wood is deactivated rather than destroyed. Seconds(5f) runs 250 frames
    /// and Seconds(8f) another 400, so the wood must still be hidden 5 s after the pickup and back
    /// by 13 s.
    /// </summary>
    [Fact]
    public void ATakenSpawnItemComesBackAfterItsTimer()
    {
        Play();
        GameObject wood = GameObject.Find("Wood");
        Enter(player, wood);
        gc.LootTheItem();
        Assert.Equal(1, Count(ItemType.Wood));
        Assert.False(wood.activeSelf);
        Assert.False(gc.LootButton.activeSelf);
        Seconds(5f);
        Assert.False(wood.activeSelf);
        Seconds(8f);
        Assert.True(wood.activeSelf);
    }

    /// <summary>
    /// counterGathered, indexed by the ItemType's value, holds a count per type; writing Fish as 3
    /// and calling UpdateItemsCount shows the backpack rebuilds its entries from that array.
    /// </summary>
    [Fact]
    public void RefreshingTheBackpackShowsEveryGatheredItemAtItsCount()
    {
        Play();
        data.counterGathered[(int)ItemType.Fish] = 3;
        InventoryBackpack.Instance.UpdateItemsCount();
        Assert.Equal(3, Count(ItemType.Fish));
    }

    /// <summary>
    /// The hot panel's entry is no separate stack: after the drag, one more Wood through
    /// LootTheItem raises it to 2 and its text to "2". The backpack entry's last Text child is
    /// expected to hold the item's name.
    /// </summary>
    [Fact]
    public void DraggingToTheHotPanelAddsItAndItsCountFollows()
    {
        Play();
        Give(ItemType.Wood);
        Drag(Item(InventoryBackpack.Instance, ItemType.Wood), InventoryHotPanel.Instance);
        Assert.True(InventoryHotPanel.Instance.itemsDictionary.ContainsKey(ItemType.Wood));
        Give(ItemType.Wood);
        Assert.Equal(2, Item(InventoryHotPanel.Instance, ItemType.Wood).count);
        Assert.Equal("2", Item(InventoryHotPanel.Instance, ItemType.Wood).countText.text);
        Assert.Equal("Wood", Item(InventoryBackpack.Instance, ItemType.Wood).GetComponentsInChildren<Text>().Last().text);
    }

    /// <summary>
    /// Dragging Wood twice leaves one Wood, and Iron is refused even while the panel holds a single
    /// item. Skip(1).Take(4) then drags Stone, Bottle, Matches and Campfire; the panel ends with
    /// Wood, Stone, Bottle and Matches, and Campfire is left out. Comparing Keys with an array
    /// depends on Dictionary keeping insertion order, which it does while nothing is removed. The
    /// last check shows a drag copies: all six types stay in the backpack.
    /// </summary>
    [Fact]
    public void TheHotPanelTakesFourItemsEachOnceAndNotTheOthers()
    {
        Play();
        ItemType[] types = { ItemType.Wood, ItemType.Stone, ItemType.Bottle, ItemType.Matches, ItemType.Campfire, ItemType.Iron };
        foreach (ItemType type in types) Give(type);
        Drag(Item(InventoryBackpack.Instance, ItemType.Wood), InventoryHotPanel.Instance);
        Drag(Item(InventoryBackpack.Instance, ItemType.Wood), InventoryHotPanel.Instance);
        Drag(Item(InventoryBackpack.Instance, ItemType.Iron), InventoryHotPanel.Instance);
        Assert.Single(InventoryHotPanel.Instance.itemsDictionary);
        foreach (ItemType type in types.Skip(1).Take(4)) Drag(Item(InventoryBackpack.Instance, type), InventoryHotPanel.Instance);
        Assert.Equal(new[] { ItemType.Wood, ItemType.Stone, ItemType.Bottle, ItemType.Matches }, InventoryHotPanel.Instance.itemsDictionary.Keys);
        Assert.Equal(6, InventoryBackpack.Instance.itemsDictionary.Count(i => types.Contains(i.Key)));
    }

    /// <summary>
    /// Letting a hot-panel item go over nothing removes it from the hot panel, and its object is
    /// gone once Drag's last frame has run. The same with a backpack item discards nothing: the
    /// Wood count stays at 1.
    /// </summary>
    [Fact]
    public void DroppingAHotItemOutsideRemovesIt()
    {
        Play();
        Give(ItemType.Wood);
        Drag(Item(InventoryBackpack.Instance, ItemType.Wood), InventoryHotPanel.Instance);
        Drag(Item(InventoryHotPanel.Instance, ItemType.Wood), null);
        Assert.Empty(InventoryHotPanel.Instance.itemsDictionary);
        Drag(Item(InventoryBackpack.Instance, ItemType.Wood), null);
        Assert.Equal(1, Count(ItemType.Wood));
        Assert.Empty(InventoryHotPanel.Instance.GetComponentsInChildren<InventoryItem>());
    }

    /// <summary>
    /// Wood dropped on the equipped panel is refused and the Sword replaces what was there, leaving
    /// one key and the Sword in hand. The game starts with a Club equipped, and after the swap one
    /// Club is still counted in the backpack.
    /// </summary>
    [Fact]
    public void EquippingKeepsOneItemPerClassAndChangesTheWeapon()
    {
        Play();
        Give(ItemType.Sword);
        Give(ItemType.Wood);
        Drag(Item(InventoryBackpack.Instance, ItemType.Wood), InventoryEquipped.Instance);
        Drag(Item(InventoryBackpack.Instance, ItemType.Sword), InventoryEquipped.Instance);
        Assert.Equal(new[] { ItemType.Sword }, InventoryEquipped.Instance.itemsDictionary.Keys);
        Assert.Equal(ItemType.Sword, gc.playerWeapons.weapons[gc.playerWeapons.currentWeapon].type);
        Assert.Equal(1, Count(ItemType.Club));
    }

    /// <summary>
    /// Each click acts by the item's kind: the health pack raises fulness from 50 to 70, compared
    /// to one decimal place; the axe becomes the weapon in hand; the sunglasses activate the portal
    /// and the history message at the index of ItemType.Sunglasses.
    /// </summary>
    [Fact]
    public void ClickingAnItemUsesItAsItsKindSays()
    {
        Play();
        data.fulnessCurrent = 50f;
        Give(ItemType.HealthPack);
        Give(ItemType.Axe);
        Give(ItemType.Sunglasses);
        Item(InventoryBackpack.Instance, ItemType.HealthPack).ItemClick();
        Assert.Equal(70f, data.fulnessCurrent, 1);
        Item(InventoryBackpack.Instance, ItemType.Axe).ItemClick();
        Assert.Equal(ItemType.Axe, gc.playerWeapons.weapons[gc.playerWeapons.currentWeapon].type);
        Item(InventoryBackpack.Instance, ItemType.Sunglasses).ItemClick();
        Assert.True(gc.portal.activeSelf);
        Assert.True(gc.historyMessages[(int)ItemType.Sunglasses].activeSelf);
    }

    /// <summary>
    /// UseItem with a building piece shows the placement button at full scale. Two frames run after
    /// the player moves before the Creator is read; Assert.Equal compares Vector3 through Equals,
    /// which in Unity is exact per component, so the computed position and scale must match these
    /// floats exactly.
    /// </summary>
    [Fact]
    public void BuildingPieceFollowsTheGridAndIsPlacedForOnePiece()
    {
        Play();
        Creator creator = GameObject.Find("Creator").GetComponent<Creator>();
        Give(ItemType.BWall, 2);
        gc.UseItem(ItemType.BWall);
        Assert.Equal(new Vector3(1f, 1f, 1f), gc.BTNCREATOR.transform.localScale);
        player.transform.position = new Vector3(1f, 1f, 1f);
        Host.Step(2);
        Assert.Equal(new Vector3(1.088f, 0f, 3.808f), creator.transform.position);
        Assert.Equal(new Vector3(2.72f, 2.72f, 0.272f), creator.transform.localScale);

        // creator.obj is kept before CreateObj so the shown piece can be checked after placing: it
        // sits where the Creator was. Placing uses one of the two BWall pieces, scales the button
        // to zero and sets objtype back to -1.
        GameObject wall = creator.obj;
        creator.CreateObj();
        Assert.Equal(creator.transform.position, wall.transform.position);
        Assert.Equal(1, Count(ItemType.BWall));
        Assert.Equal(new Vector3(0f, 0f, 0f), gc.BTNCREATOR.transform.localScale);
        Assert.Equal(-1, creator.objtype);
    }

    /// <summary>
    /// With a single BRoof and one frame, placing leaves the count at zero, so the last piece is
    /// consumed as well.
    /// </summary>
    [Fact]
    public void PlacingARoofConsumesIt()
    {
        Play();
        Give(ItemType.BRoof);
        gc.UseItem(ItemType.BRoof);
        Host.Step();
        GameObject.Find("Creator").GetComponent<Creator>().CreateObj();
        Assert.Equal(0, Count(ItemType.BRoof));
    }

    /// <summary>
    /// The window is closed through CloseInventory and then activated directly, so the recipe list
    /// is read after two Wood and one Stone were given. The first recipe is craftable and drawn in
    /// activeColor, the second in inactiveColor; the details show the first recipe's ingredients as
    /// 2/2 and 1/1 and hide the third row. Crafting uses both up, adds one Campfire and turns that
    /// recipe inactive again.
    /// </summary>
    [Fact]
    public void RecipesAreListedAndCraftingConsumesTheIngredients()
    {
        Play();
        Give(ItemType.Wood, 2);
        Give(ItemType.Stone);
        GameObject window = gc.playerWeapons.inventoryWindow;
        gc.playerWeapons.CloseInventory();
        window.SetActive(true);
        RecipesWindow recipes = RecipesWindow.Instance;
        Assert.Equal(new[] { "Campfire", "Axe", "Wall", "First AID" }, recipes.recipeItems.Select(r => r.text.text));
        Assert.Equal(recipes.activeColor, recipes.recipeItems[0].button.colors.normalColor);
        Assert.Equal(recipes.inactiveColor, recipes.recipeItems[1].button.colors.normalColor);
        Assert.Equal(new[] { "2/2", "1/1" }, RecipeDetails.Instance.ingredients.Take(2).Select(i => i.countText.text));
        Assert.False(RecipeDetails.Instance.ingredients[2].gameObject.activeSelf);

        RecipeDetails.Instance.Craft();
        Assert.Equal(1, Count(ItemType.Campfire));
        Assert.Equal(0, Count(ItemType.Wood));
        Assert.Equal(0, Count(ItemType.Stone));
        Assert.Equal(recipes.inactiveColor, recipes.recipeItems[0].button.colors.normalColor);
    }

    /// <summary>
    /// Clicking the second recipe selects it in the details, where its second ingredient reads 1/2,
    /// one short. Craft then changes nothing: no Axe appears and the Wood and Iron stay.
    /// </summary>
    [Fact]
    public void CraftingWithAnIngredientShortDoesNothing()
    {
        Play();
        Give(ItemType.Wood);
        Give(ItemType.Iron);
        gc.playerWeapons.CloseInventory();
        gc.playerWeapons.inventoryWindow.SetActive(true);
        RecipesWindow.Instance.recipeItems[1].ItemClick();
        Assert.Equal(new[] { "1/1", "1/2" }, RecipeDetails.Instance.ingredients.Take(2).Select(i => i.countText.text));
        RecipeDetails.Instance.Craft();
        Assert.Equal(0, Count(ItemType.Axe));
        Assert.Equal(1, Count(ItemType.Wood));
        Assert.Equal(1, Count(ItemType.Iron));
    }

    /// <summary>
    /// With the FireLightScript enabled, Enter(fire, player) reports the player inside the fire's
    /// trigger and the cook button shows. Cook fries one of two Meat, closes the inventory window
    /// and plays the fry sound; after a frame the light's intensity lies within the script's min
    /// and max. Once the player leaves, the button hides and Cook makes nothing more.
    /// </summary>
    [Fact]
    public void CookingAtALitFireFriesOneMeat()
    {
        Play();
        FireLightScript fire = GameObject.Find("Campfire").GetComponent<FireLightScript>();
        fire.enabled = true;
        Enter(fire.gameObject, player);
        Assert.True(gc.CookButton.activeSelf);
        Give(ItemType.Meat, 2);
        gc.Cook();
        Assert.Equal(1, Count(ItemType.FriedMeat));
        Assert.Equal(1, Count(ItemType.Meat));
        Assert.False(gc.playerWeapons.inventoryWindow.activeSelf);
        Assert.True(gc.frySound.isPlaying);
        Host.Step();
        Assert.InRange(fire.fireLight.intensity, fire.minIntensity, fire.maxIntensity);

        Exit(fire.gameObject, player);
        Assert.False(gc.CookButton.activeSelf);
        gc.Cook();
        Assert.Equal(1, Count(ItemType.FriedMeat));
    }

    /// <summary>
    /// Each condition alone blocks cooking: with the script disabled the button stays hidden and
    /// Cook fries nothing even with Meat; enabled and entered but with the only Meat consumed, Cook
    /// fries nothing either.
    /// </summary>
    [Fact]
    public void NoMeatOrNoFireMeansNoCooking()
    {
        Play();
        FireLightScript fire = GameObject.Find("Campfire").GetComponent<FireLightScript>();
        Enter(fire.gameObject, player);
        Assert.False(gc.CookButton.activeSelf);
        Give(ItemType.Meat);
        gc.Cook();
        Assert.Equal(0, Count(ItemType.FriedMeat));

        fire.enabled = true;
        Enter(fire.gameObject, player);
        gc.ConsumeItem(ItemType.Meat);
        gc.Cook();
        Assert.Equal(0, Count(ItemType.FriedMeat));
    }
}
