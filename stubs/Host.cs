// The host's side of the Unity engine stand-in: what the engine's player does around the game's scripts.
// Only the host (example/ and the tests) calls it: it registers scenes and Resources prefabs, keeps prefabs
// out of the scene, sets where PlayerPrefs live, seeds Random and steps the frames.
using System;
using UnityEngine;

public static class Host
{
    // One frame's length in seconds (50 frames a second).
    public static float frameTime = 0.02f;

    public static void RegisterScene(string name, Action build) { Application.scenes[name] = build; }

    public static void RegisterResource(string path, UnityEngine.Object prefab) { Resources.assets[path] = prefab; }

    // A prefab: kept out of the scene, it gets no lifecycle calls and nothing finds it; Instantiate copies it in.
    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.isPrefab = true;
        return go;
    }

    public static void Step(int frames = 1)
    {
        // Every frame is exactly frameTime long, unlike a real player's varying frame times.
        for (int i = 0; i < frames; i++) Engine.Frame(frameTime);
    }

    public static void Seed(int seed) { UnityEngine.Random.source = new System.Random(seed); }

    // A fresh engine: no scene, no registrations, time at zero, PlayerPrefs read from this file.
    public static void Reset(string prefsPath)
    {
        Engine.Reset();
        Application.scenes.Clear();
        Resources.assets.Clear();
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
        Heyzap.HZInterstitialAd.Reset();
        Heyzap.HZIncentivizedAd.Reset();
        Time.timeScale = 1f;
        Time.time = 0f;
        Time.frameCount = 0;
        Time.realtime = 0;
        RenderSettings.fogColor = new Color(0f, 0f, 0f, 0f);
        RenderSettings.fogDensity = 0f;
        PlayerPrefs.path = prefsPath;
        PlayerPrefs.Reload();
        Seed(0);
    }
}
