// The start: builds the game scene with PlayerPrefs in a file beside the run, starts it, and plays one short session
// through the game's own public methods and the triggers the host delivers, printing what the player would see.
// A second run starts from the save the first one made.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    static GameController gc;
    static GameObject player;

    static void Main()
    {
        string prefs = Path.Combine(AppContext.BaseDirectory, "game.prefs");
        // Checked before Load, so this tells whether an earlier run left the prefs file behind.
        bool fromSave = File.Exists(prefs);
        GameScene.Load(prefs);
        // One step is run before GameController.Instance and the intro state are read.
        Host.Step();
        gc = GameController.Instance;
        player = GameObject.Find("FPSController");
        Show(fromSave ? "Started from the save" : "Started a new game", "intro shown: " + gc.intro.activeSelf + ", paused: " + (Time.timeScale == 0f));

        gc.SwitchIntro(false);
        gc.OpenTutor();
        Host.Step();
        Show("Closed the intro", "state: " + gc.playerData.historyState + ", tutorial shown: " + gc.tutor.activeSelf + ", paused: " + (Time.timeScale == 0f));
        // Only when the tutorial is actually shown is it closed and the game unpaused.
        if (gc.tutor.activeSelf)
        {
            gc.tutor.SetActive(false);
            gc.SetPause(false);
            Host.Step();
            Show("Closed the tutorial", "paused: " + (Time.timeScale == 0f));
        }

        foreach (LootItem loot in UnityEngine.Object.FindObjectsOfType<LootItem>())
        {
            // Simulates walking into each item's collider, then loots it, for every LootItem found
            // at this moment.
            player.SendMessage("OnTriggerEnter", loot.GetComponent<Collider>());
            gc.LootTheItem();
        }
        Host.Step();
        Show("Picked up the loot around", "loot button shown: " + gc.LootButton.activeSelf);

        gc.playerWeapons.CloseInventory();
        // Closing and then reactivating the window leaves the inventory open for the recipe UI.
        gc.playerWeapons.inventoryWindow.SetActive(true);
        RecipeItem axeRecipe = RecipesWindow.Instance.recipeItems.First(r => r.craftingRecipe.result == ItemType.Axe);
        axeRecipe.ItemClick();
        // The ingredient counts are read before Craft, so the line shows what the player had; only
        // the active rows are included.
        string needs = string.Join(", ", RecipeDetails.Instance.ingredients.Where(i => i.gameObject.activeSelf).Select(i => i.countText.text));
        RecipeDetails.Instance.Craft();
        Show("Crafted an " + axeRecipe.text.text, "it needed (have/need): " + needs);

        Host.Step(1500);
        Show("Played 30 seconds", null);

        gc.Eat(ItemType.HealthPack);
        Show("Ate a Health Pack", null);

        gc.UseItem(ItemType.FirstAidAdd);
        Show("Used the First AID", null);

        // Equips the axe crafted above; the dictionary lookup fails if crafting did not add one.
        InventoryBackpack.Instance.itemsDictionary[ItemType.Axe].ItemClick();
        GameObject boar = GameObject.FindGameObjectsWithTag("Animal").First();
        gc.playerWeapons.SwitchMeleeTrigger(true);
        for (int swing = 0; swing < 3; swing++)
        {
            // Three hits on the first object tagged Animal while the melee trigger is on.
            player.SendMessage("OnTriggerEnter", boar.GetComponent<Collider>());
        }
        gc.playerWeapons.SwitchMeleeTrigger(false);
        Host.Step(2);
        Show("Killed the " + boar.name + " with the axe", "its health: " + boar.GetComponent<AnimalBotController>().healthCurrent);

        gc.SaveAllItems();
        Show("Saved the game", "run again to start from this save");
    }

    static void Show(string step, string note)
    {
        PlayerData data = gc.playerData;
        Console.WriteLine();
        Console.WriteLine("== " + step + (note != null ? " (" + note + ")" : ""));
        Console.WriteLine("   Health " + data.barHealth.pcur + "  Energy " + data.barEnergy.pcur + "  Fulness " + data.barFulness.pcur
            + "  Oxygen " + data.barOxygen.pcur + "  Water " + data.barWater.pcur);
        // The ?. leaves the XP text empty if no TextXP is found.
        Console.WriteLine("   XP " + UnityEngine.Object.FindObjectOfType<TextXP>()?.GetComponent<UnityEngine.UI.Text>().text + "  Level " + gc.playerLVL
            + "  Scores " + gc.scores + " (shown " + gc.sc1.GetComponent<UnityEngine.UI.Text>().text + ")");
        Console.WriteLine("   Backpack: " + string.Join(", ", InventoryBackpack.Instance.itemsDictionary.Values
            .Select(i => ItemsSetup.Instance.itemsDictionary[i.type].itemName + " " + i.count)));
        // Line breaks in the journal are joined with " | ".
        Console.WriteLine("   Journal: " + gc.lootJournal.text.text.Trim().Replace(Environment.NewLine, " | "));
    }
}
