using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh engine and scene from example/'s builder, with its own PlayerPrefs file
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new temp file for each test keeps saved prefs from leaking between tests. Dispose deletes
    /// it.
    /// </summary>
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");
    protected GameController gc;
    protected PlayerData data;
    protected GameObject player;

    protected GameTest()
    {
        // Every test begins in a freshly loaded scene that has already run one frame.
        StartGame();
    }

    protected void StartGame()
    {
        GameScene.Load(prefs);
        // The first frame lets the scene's scripts initialise before Instance and playerData are
        // read.
        Host.Step();
        gc = GameController.Instance;
        data = gc.playerData;
        player = GameObject.Find("FPSController");
    }

    // Closes the intro, which pauses, and resumes play as the tutorial's button does
    protected void Play()
    {
        gc.SwitchIntro(false);
        gc.SetPause(false);
        Host.Step();
    }

    protected static void Seconds(float seconds)
    {
        // Rounded to whole frames, so 1.6 s at 0.02 s per frame is 80 frames.
        Host.Step((int)Math.Round(seconds / Host.frameTime));
    }

    protected static int Count(ItemType type)
    {
        // An item that was never gathered has no entry, so its count is 0.
        return InventoryBackpack.Instance.itemsDictionary.TryGetValue(type, out InventoryItem item) ? item.count : 0;
    }

    protected static void Give(ItemType type, int count = 1)
    {
        for (int i = 0; i < count; i++) GameController.Instance.LootTheItem(type);
    }

    // The host delivers a trigger contact to target: other entered it. An engine does so only to a collider.
    protected static void Enter(GameObject target, GameObject other)
    {
        Assert.NotNull(target.GetComponent<Collider>());
        target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    // A melee swing of the weapon in hand meets target hits times
    protected void Swing(GameObject target, int hits)
    {
        gc.playerWeapons.SwitchMeleeTrigger(true);
        for (int i = 0; i < hits; i++) Enter(player, target);
        // Turns the trigger off as the animation event would, so later contacts are not hits.
        GameObject.Find("Hands").GetComponent<AnimationEventsHelper>().MeleeTriggerOff();
    }

    protected static void Exit(GameObject target, GameObject other)
    {
        target.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
