/*
 * Tests the world around the player: animal combat, loot and removal, kill counting with
 * interstitial ads, spawning, animal behaviour, the story chain, the sunglasses portal, the boat
 * and map parts. Each test starts the game with Play and drives it through the GameTest helpers:
 * Swing for hits, Enter and Exit for triggers, and Seconds or Host.Step for time. It then checks
 * fields on gc and data and on scene objects found by name or tag.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Single throws unless exactly one object carries the Animal tag, so each caller relies on the
    /// scene holding one animal at that moment.
    /// </summary>
    GameObject Boar()
    {
        return GameObject.FindGameObjectsWithTag("Animal").Single();
    }

    [Fact]
    public void AWeaponKillsAnAnimalForMeatSkinXPAndScores()
    {
        Play();
        GameObject boar = Boar();
        AnimalBotController bot = boar.GetComponent<AnimalBotController>();
        // One swing leaves the boar at 7 health. The boar entering the player's trigger is
        // asserted not to change it, and after a step the red bar's x scale reads 0.7.
        Swing(boar, 1);
        Assert.Equal(7, bot.healthCurrent);
        Enter(player, boar);
        Assert.Equal(7, bot.healthCurrent);
        Host.Step();
        Assert.Equal(0.7f, boar.GetComponentInChildren<BotHPBar>().redBar.localScale.x, 3);

        // Three more swings kill it. After a step the kill gives one meat, one skin, 50 XP, 50
        // scores and a Boar kill count of 1. The body still exists at 9 seconds and is gone by 11.
        Swing(boar, 3);
        Host.Step();
        Assert.False(bot.isAlive);
        Assert.Equal(1, Count(ItemType.Meat));
        Assert.Equal(1, Count(ItemType.AnimalSkin));
        Assert.Equal(50, gc.playerXP);
        Assert.Equal(50, gc.scores);
        Assert.Equal(1, data.counterKilled[(int)BotType.Boar]);
        Seconds(9f);
        Assert.False(boar == null);
        Seconds(2f);
        Assert.True(boar == null);
    }

    [Fact]
    public void AMeleeHitOnATreeGathersItsLoot()
    {
        Play();
        Swing(GameObject.Find("Tree1"), 1);
        Assert.Equal(2, Count(ItemType.Wood));
    }

    [Fact]
    public void EveryFourthKillShowsAnInterstitial()
    {
        Play();
        // Console output is captured because the interstitial is observed only through its
        // "interstitial shown" line. The finally block restores the original writer even if a call
        // or assertion throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // Three counted kills show no ad. The fourth, from killing the boar with four swings,
            // shows it and resets botCounter to 0.
            for (int i = 0; i < 3; i++) gc.AddBotCounter();
            Assert.DoesNotContain("interstitial shown", log.ToString());
            Swing(Boar(), 4);
            Host.Step();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("interstitial shown", log.ToString());
        Assert.Equal(0, gc.botCounter);
        Assert.True(Heyzap.HZInterstitialAd.IsAvailable());
    }

    [Fact]
    public void AnimalsSpawnBetweenTheNearAndFarRangeUpToTheMaximum()
    {
        Play();
        SpawnAnimalBot spawn = GameObject.Find("AnimalSpawn").GetComponent<SpawnAnimalBot>();
        // With max at 0 the spawner stays empty. With max 7 and dhi 90 it still spawns nothing.
        // Only dhi 180 yields exactly one bot, a boar or a wolf, parented to the spawner and also
        // listed in the static Bots.
        spawn.randomRange = 2;
        spawn.max = 0;
        Seconds(1.5f);
        Assert.Empty(spawn.bots);

        spawn.max = 7;
        spawn.dhi = 90f;
        Seconds(1.5f);
        Assert.Empty(spawn.bots);

        spawn.dhi = 180f;
        Seconds(1.5f);
        GameObject bot = spawn.bots.Single();
        Assert.Contains(bot.name, new[] { "BotBoar", "BotWolf" });
        Assert.Same(spawn.transform, bot.transform.parent);
        Assert.Contains(bot, SpawnAnimalBot.Bots);
    }

    [Fact]
    public void FishSpawnUnderWaterAsPreyThatFleesWhenHurtAndGivesFish()
    {
        Play();
        SpawnAnimalBot spawn = GameObject.Find("FishSpawn").GetComponent<SpawnAnimalBot>();
        // After 1.5 seconds the fish spawner is expected to hold exactly one bot, named BotFish
        // and typed Fish.
        spawn.randomRange = 2;
        Seconds(1.5f);
        GameObject fish = spawn.bots.Single();
        Assert.Equal("BotFish", fish.name);
        AnimalBotController bot = fish.GetComponent<AnimalBotController>();
        Assert.Equal(BotType.Fish, bot.type);

        // One hit switches the fish to Flee. Three more destroy it at once and give a fish but no
        // meat, with player health untouched.
        Swing(fish, 1);
        Host.Step();
        Assert.Equal(BotAggressiveness.Flee, bot.isAggressive);
        Swing(fish, 3);
        Host.Step();
        Assert.True(fish == null);
        Assert.Equal(1, Count(ItemType.Fish));
        Assert.Equal(0, Count(ItemType.Meat));
        Assert.Equal(100f, data.healthCurrent);
    }

    [Fact]
    public void AnAnimalWandersAndWhenHurtChasesAndBitesThePlayer()
    {
        Play();
        GameObject boar = Boar();
        Vector3 start = boar.transform.position;
        Seconds(1f);
        Assert.NotEqual(start, boar.transform.position);

        // Placed at (0, 1, 4) and hit once, the boar turns aggressive and attacks, and within a
        // step its bites take 5 to 10 health.
        boar.transform.position = new Vector3(0f, 1f, 4f);
        Swing(boar, 1);
        Host.Step();
        AnimalBotController bot = boar.GetComponent<AnimalBotController>();
        Assert.Equal(BotAggressiveness.Aggressive, bot.isAggressive);
        Assert.Equal(BotState.Attack, bot.state);
        Assert.InRange(data.healthCurrent, 90f, 95f);

        // A bite takes half the damage up to all of it: at the default 1, some bites take 1
        float health = data.healthCurrent;
        bot.damage = 1;
        // Ten seconds allow several bites, so at least one of them must lower health.
        Seconds(10f);
        Assert.True(data.healthCurrent < health);
    }

    [Fact]
    public void AHurtWolfRunsFromThePlayer()
    {
        Play();
        // A wolf loaded from Resources at the same spot flees once hit instead. Its distance to
        // the player grows over one second and the player takes no damage.
        GameObject wolf = UnityEngine.Object.Instantiate(Resources.Load("Bots/BotWolf"), new Vector3(0f, 1f, 4f), Quaternion.identity) as GameObject;
        AnimalBotController bot = wolf.GetComponent<AnimalBotController>();
        Swing(wolf, 1);
        Host.Step();
        Assert.Equal(BotAggressiveness.Flee, bot.isAggressive);
        float near = Vector3.Distance(player.transform.position, wolf.transform.position);
        Seconds(1f);
        Assert.True(Vector3.Distance(player.transform.position, wolf.transform.position) > near);
        Assert.Equal(100f, data.healthCurrent);
    }

    [Fact]
    public void AnAnimalFarAwayIsRemoved()
    {
        Play();
        GameObject boar = Boar();
        // At z of 130 the boar is removed after a single step.
        boar.transform.position = new Vector3(0f, 1f, 130f);
        Host.Step();
        Assert.True(boar == null);
    }

    [Fact]
    public void TheStoryMovesFromSignToNewspaperRadioAndSuit()
    {
        Play();
        GameObject sign = GameObject.Find("TownSignPlace");
        // Entering the sign's trigger sets the Sign state, shows its message and activates the
        // newspaper.
        Enter(sign, player);
        Assert.Equal(HistoryState.Sign, data.historyState);
        Assert.True(gc.historyMessages[(int)ItemType.TownSign].activeSelf);
        Assert.True(gc.newspaperObject.activeSelf);

        HistoryState[] states = { HistoryState.Newspaper, HistoryState.Radio, HistoryState.AntiRad };
        GameObject[] found = { gc.newspaperObject, gc.radioObject, gc.antiradObject };
        // Each pass loots the touched item, clicks it in the backpack and expects the next state.
        // The order matters because the check at the top of the next pass expects the previous
        // click to have activated the next object.
        for (int i = 0; i < found.Length; i++)
        {
            Assert.True(found[i].activeSelf);
            Enter(player, found[i]);
            gc.LootTheItem();
            Host.Step();
            InventoryBackpack.Instance.itemsDictionary[found[i].GetComponent<LootItem>().type].ItemClick();
            Assert.Equal(states[i], data.historyState);
        }
        Assert.True(gc.historyMessages[(int)ItemType.Radio].activeSelf);

        Assert.False(gc.glasses.activeSelf);
        // The AntiRadSuit phrase turns on the glasses, which the radiation test relies on to block
        // damage.
        gc.PlayItemPhrase(ItemType.AntiRadSuit);
        Assert.True(gc.glasses.activeSelf);
    }

    [Fact]
    public void AStoryPlacePlaysOnceAndItsPhraseHidesAfterItsTime()
    {
        Play();
        GameObject cave = GameObject.Find("CavePlace");
        GameObject message = gc.historyMessages[(int)ItemType.Cave];
        // The cave message shows on entry and is hidden after 5.1 seconds. A second entry does not
        // show it again.
        Enter(cave, player);
        Assert.True(message.activeSelf);
        Seconds(5.1f);
        Assert.False(message.activeSelf);
        Enter(cave, player);
        Assert.False(message.activeSelf);
    }

    [Fact]
    public void HelpPhrasesOfTheCurrentStateRepeat()
    {
        Play();
        // The first born help text is still off at 44 seconds and on by 46.
        Seconds(44f);
        Assert.False(gc.bornPeriodicallyTexts[0].activeSelf);
        Seconds(2f);
        Assert.True(gc.bornPeriodicallyTexts[0].activeSelf);

        // The radio help text stays off after the TownSign, Newspaper and Radio phrases. It
        // appears only once the Portal phrase has also played.
        gc.PlayItemPhrase(ItemType.TownSign);
        gc.PlayItemPhrase(ItemType.Newspaper);
        gc.PlayItemPhrase(ItemType.Radio);
        gc.PlayPeriodicallyPhrase(HistoryState.Radio);
        Assert.False(gc.radioPeriodicallyTexts[0].activeSelf);
        gc.PlayItemPhrase(ItemType.Portal);
        gc.PlayPeriodicallyPhrase(HistoryState.Radio);
        Assert.True(gc.radioPeriodicallyTexts[0].activeSelf);
    }

    [Fact]
    public void SunglassesTogglePortalAndGlassesAndThePortalWins()
    {
        Play();
        // Each sunglasses phrase toggles the portal and the glasses together. With both on,
        // entering the portal shows the win screen and freezes time.
        gc.PlayItemPhrase(ItemType.Sunglasses);
        Assert.True(gc.portal.activeSelf);
        Assert.True(gc.glasses.activeSelf);
        gc.PlayItemPhrase(ItemType.Sunglasses);
        Assert.False(gc.portal.activeSelf);
        Assert.False(gc.glasses.activeSelf);

        gc.PlayItemPhrase(ItemType.Sunglasses);
        Enter(gc.portal, player);
        Assert.True(gc.ScreenWin.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ABoatCarriesThePlayerUntilSkipped()
    {
        Play();
        GameObject boat = GameObject.Find("BOAT1");
        GameObject button = GameObject.Find("BOATBTN");
        // The skip button is hidden by a zero scale until the player boards. Boarding turns off
        // gravity and head bob and scales the button to 1.
        Assert.Equal(new Vector3(0f, 0f, 0f), button.transform.localScale);
        Enter(boat, player);
        Assert.False(player.GetComponent<Rigidbody>().useGravity);
        Assert.False(player.GetComponent<FirstPersonController>().m_UseHeadBob);
        Assert.Equal(new Vector3(1f, 1f, 1f), button.transform.localScale);

        // Full forward and sideways input for one second moves the boat past z 31 and turns it
        // over 10 degrees, with the player kept 0.3 above it.
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        Seconds(1f);
        Assert.True(boat.transform.position.z > 31f);
        Assert.True(boat.transform.rotation.eulerAngles.y > 10f);
        Assert.Equal(boat.transform.position + new Vector3(0f, 0.3f, 0f), player.transform.position);

        // Skipping restores gravity and head bob and hides the button. Entering the boat again
        // right after does not board.
        button.GetComponent<BoatBtn>().SkipBoat();
        Assert.True(player.GetComponent<Rigidbody>().useGravity);
        Assert.True(player.GetComponent<FirstPersonController>().m_UseHeadBob);
        Assert.Equal(new Vector3(0f, 0f, 0f), button.transform.localScale);
        Enter(boat, player);
        Assert.False(boat.GetComponent<Boat>().inBoat);
    }

    [Fact]
    public void AMapPartIsTakenOnceAndTheMarkerShowsThePlayer()
    {
        Play();
        GameObject part = GameObject.Find("MapPart1");
        PartOfMap partOfMap = part.GetComponent<PartOfMap>();
        // After 0.1 seconds the part has moved off height 1. Entering it plays the coin sound,
        // shows the map, hides the part display and stores 1 under Mapa1. The part is destroyed
        // after one step.
        Seconds(0.1f);
        Assert.NotEqual(1f, part.transform.position.y);
        Enter(part, player);
        Assert.True(partOfMap.coin.isPlaying);
        Assert.True(partOfMap.mapa.activeSelf);
        Assert.False(partOfMap.partmapa.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mapa1"));
        Host.Step();
        Assert.True(part == null);

        // With the player at (38, 1, -19) and the map shown, the marker is expected at local
        // (-77.65, 64.1).
        player.transform.position = new Vector3(38f, 1f, -19f);
        gc.ShowHideMap(true);
        Vector3 marker = UnityEngine.Object.FindObjectOfType<MapaPosition>().transform.localPosition;
        Assert.Equal(-77.65f, marker.x, 2);
        Assert.Equal(64.1f, marker.y, 2);
    }
}
