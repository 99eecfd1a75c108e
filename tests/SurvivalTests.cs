/*
 * Tests survival stats, item use and radiation in a running game. Each test starts the game with
 * Play and sets fields on data, gc and player directly. It then runs Seconds or a single Host.Step
 * and asserts on the stats, on inventory counts from Count and on scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
    [Fact]
    public void StatsRegenerateAndFallEachFixedStep()
    {
        Play();
        // Energy starts at 50 so the rise can be seen. After one second it is expected at 52,
        // about 2 per second, while fullness and water each lose about 0.2 from 100. The bar's
        // pcur follows as the int 52.
        data.energyCurrent = 50f;
        Seconds(1f);
        Assert.Equal(52f, data.energyCurrent, 1);
        Assert.Equal(99.8f, data.fulnessCurrent, 1);
        Assert.Equal(99.8f, data.waterCurrent, 1);
        Assert.Equal(52, data.barEnergy.pcur);
        Assert.DoesNotContain("I am hungry", gc.lootJournal.text.text);

        // Dropping fullness to 25 is expected to add the hunger line to the journal within a
        // single step, while at 99.8 it was absent.
        data.fulnessCurrent = 25f;
        Host.Step();
        Assert.Contains("I am hungry", gc.lootJournal.text.text);
    }

    [Fact]
    public void StatsStayWhilePaused()
    {
        Play();
        // With pause on, energy must stay exactly 50 through a full second, so the regeneration
        // from the first test must not run.
        gc.SetPause(true);
        data.energyCurrent = 50f;
        Seconds(1f);
        Assert.Equal(50f, data.energyCurrent);
    }

    [Fact]
    public void OxygenFallsUnderWaterAndRefillsAbove()
    {
        Play();
        Assert.False(data.barOxygen.gameObject.activeSelf);
        // At y of -3 the player is under water. After one second oxygen is expected between 96.5
        // and 97.5, roughly 3 per second below 100, and fog density rises from 0.005 to 0.05.
        player.transform.position = new Vector3(0f, -3f, 0f);
        Seconds(1f);
        Assert.True(data.underwaterCamera.isUnder);
        Assert.Equal(0.05f, RenderSettings.fogDensity);
        Assert.True(data.barOxygen.gameObject.activeSelf);
        Assert.InRange(data.oxygenCurrent, 96.5f, 97.5f);

        // Back at y of 1 the oxygen bar hides, the camera clears to the skybox again and oxygen is
        // exactly 100 after one second.
        player.transform.position = new Vector3(0f, 1f, 0f);
        Seconds(1f);
        Assert.False(data.underwaterCamera.isUnder);
        Assert.Equal(0.005f, RenderSettings.fogDensity);
        Assert.False(data.barOxygen.gameObject.activeSelf);
        Assert.Equal(CameraClearFlags.Skybox, data.underwaterCamera.GetComponent<Camera>().clearFlags);
        Assert.Equal(100f, data.oxygenCurrent);
    }

    [Fact]
    public void AnEmptyStatCostsHealthAndDeathComesOnce()
    {
        Play();
        data.waterCurrent = 0f;
        Seconds(1f);
        Assert.True(data.healthCurrent < 100f);

        // A loss of 200 exceeds any health, which is expected to stop the player controller, show
        // the lose screen and freeze time at timeScale 0.
        data.ChangeHealth(-200f);
        Assert.False(gc.playerController.isActive);
        Assert.True(gc.ScreenLose.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // With the lose screen hidden and pause lifted, a further hit must not show it again, so
        // death is handled once.
        gc.ScreenLose.SetActive(false);
        gc.SetPause(false);
        data.ChangeHealth(-10f);
        Assert.False(gc.ScreenLose.activeSelf);
    }

    [Fact]
    public void EatingFoodChangesStatsConsumesItAndPlaysTheSound()
    {
        Play();
        data.fulnessCurrent = 50f;
        data.healthCurrent = 50f;
        // Two packs are given so one remains after eating. A pack raises both health and fullness
        // from 50 to 70.
        Give(ItemType.HealthPack, 2);
        gc.Eat((int)ItemType.HealthPack);
        Assert.Equal(70f, data.healthCurrent);
        Assert.Equal(70f, data.fulnessCurrent, 1);
        Assert.Equal(1, Count(ItemType.HealthPack));
        Assert.Same(gc.eatSound, gc.sound.clip);
        Assert.True(gc.sound.isPlaying);
    }

    [Fact]
    public void EatingWhatIsNotFoodOrUsedUpDoesNothing()
    {
        Play();
        data.fulnessCurrent = 50f;
        Give(ItemType.Wood);
        // Wood is not food and Meat is not held, so neither call may change fullness, use up the
        // wood or start the sound.
        gc.Eat(ItemType.Wood);
        gc.Eat(ItemType.Meat);
        Assert.Equal(50f, data.fulnessCurrent);
        Assert.Equal(1, Count(ItemType.Wood));
        Assert.False(gc.sound.isPlaying);
    }

    [Fact]
    public void FirstAidHealsAndACampfireIsPlacedOnTheGround()
    {
        Play();
        data.healthCurrent = 50f;
        Give(ItemType.FirstAidAdd);
        Give(ItemType.Campfire);
        // First aid adds 20 health, from 50 to 70, and uses up the item.
        gc.UseItem((int)ItemType.FirstAidAdd);
        Assert.Equal(70f, data.healthCurrent);
        Assert.Equal(0, Count(ItemType.FirstAidAdd));

        gc.UseItem(ItemType.Campfire);
        // The clone name separates the placed fireplace from fires already in the scene. With the
        // player at its start, it lands at (0, 0, 1).
        FireLightScript placed = Object.FindObjectsOfType<FireLightScript>().Single(f => f.name == "Fireplace(Clone)");
        Assert.Equal(new Vector3(0f, 0f, 1f), placed.transform.position);
        Assert.Equal(0, Count(ItemType.Campfire));
    }

    [Fact]
    public void BottleQuenches()
    {
        Play();
        data.waterCurrent = 50f;
        Give(ItemType.Bottle);
        // A bottle adds 10 water, from 50 to 60.
        gc.UseItem(ItemType.Bottle);
        Assert.Equal(60f, data.waterCurrent);
        Assert.Equal(0, Count(ItemType.Bottle));
    }

    [Fact]
    public void WoodAndStoneMakeAFireplaceOnlyTogether()
    {
        Play();
        Give(ItemType.Wood);
        // Wood alone stays in the inventory. Only once stone is also held does using it consume
        // both, place exactly one fireplace and close the inventory window.
        gc.UseItem(ItemType.Wood);
        Assert.Equal(1, Count(ItemType.Wood));

        Give(ItemType.Stone);
        gc.UseItem(ItemType.Stone);
        Assert.Equal(0, Count(ItemType.Wood));
        Assert.Equal(0, Count(ItemType.Stone));
        Assert.Single(Object.FindObjectsOfType<FireLightScript>(), f => f.name == "Fireplace(Clone)");
        Assert.False(gc.playerWeapons.inventoryWindow.activeSelf);
    }

    [Fact]
    public void SeedsGrowAPlantThatSetsItsLoot()
    {
        Play();
        Give(ItemType.CornSeed);
        gc.UseItem(ItemType.CornSeed);
        Assert.Equal(0, Count(ItemType.CornSeed));
        Flower plant = Object.FindObjectOfType<Flower>();
        // After 60 seconds the plant's first ingredient yields 2 while the bCorn prefab still
        // holds 1, so the plant changed its own loot and not the prefab's. One swing then gives 2
        // seeds, and 150 seconds later the plant is destroyed.
        Seconds(60f);
        Assert.Equal(2, plant.treec.loot.ingredients[0].count);
        Assert.Equal(1, gc.bCorn.GetComponent<TreeController>().loot.ingredients[0].count);
        Swing(plant.gameObject, 1);
        Assert.Equal(2, Count(ItemType.CornSeed));
        Seconds(150f);
        Assert.True(plant == null);
    }

    [Fact]
    public void MatchesLightTheFireInRange()
    {
        Play();
        Give(ItemType.Matches);
        FireLightScript fire = GameObject.Find("Campfire").GetComponent<FireLightScript>();
        // Outside the fire's trigger the matches leave it disabled. Entering the trigger first
        // lets them enable it and show its first fire object and bottom border.
        gc.UseItem(ItemType.Matches);
        Assert.False(fire.enabled);

        Enter(fire.gameObject, player);
        gc.UseItem(ItemType.Matches);
        Assert.True(fire.enabled);
        Assert.True(fire.fireObjects[0].activeSelf);
        Assert.True(fire.botBorder.gameObject.activeSelf);
    }

    [Fact]
    public void RadiationHurtsInsideByDistanceUnlessGlassesAreOn()
    {
        Play();
        GameObject zone = GameObject.Find("RadiationZone");
        RadiationZone radiation = zone.GetComponent<RadiationZone>();
        // From z of -48 inside the zone, one second costs 50/4, that is 12.5 health, leaving 87.5.
        // After leaving, health stays at 87.5.
        player.transform.position = new Vector3(0f, 1f, -48f);
        Enter(zone, player);
        Assert.True(radiation.greenScreen.activeSelf);
        Seconds(1f);
        Assert.Equal(100f - 50f / 4f, data.healthCurrent, 2);

        Exit(zone, player);
        Assert.False(radiation.greenScreen.activeSelf);
        Seconds(1f);
        Assert.Equal(87.5f, data.healthCurrent, 2);

        // With glasses active, entering the zone shows no green screen and costs no health.
        gc.glasses.SetActive(true);
        Enter(zone, player);
        Seconds(1f);
        Assert.False(radiation.greenScreen.activeSelf);
        Assert.Equal(87.5f, data.healthCurrent, 2);
    }
}
