/*
 * Spawns animal or fish bots from Resources near this spawn point. Once per timer interval, a
 * random roll, a distance band around the player, a population cap and a spacing check must all
 * pass before a prefab is instantiated as a child. Below the water object's height the point
 * spawns fish, otherwise one of prefabNames. Spawned bots are recorded in this spawner's list and
 * in a static list shared by all spawners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SpawnAnimalBot : MonoBehaviour
{
    public string playerObjectName = "FPSController";
    public string waterObjectName = "Water";
    public string fishPrefabName = "BotFish";
    public string[] prefabNames = new string[] { "BotBoar", "BotWolf" };
    public float dhi = 180f;
    public float dlow = 70f;
    public int max = 7;
    public float timer = 1f;
    public List<GameObject> bots;
    /// <summary>
    /// The static list is shared by every SpawnAnimalBot, so the max check compares the total count
    /// of all spawners against this spawner's max.
    /// </summary>
    static List<GameObject> _bots;
    Transform pl;
    public float waterLevel;
    bool isFish;
    float d;
    float minDistance;
    float t;
    GameObject g;
    int rnd;
    public int randomRange = 60;
    public bool isHuman;
    public static List<GameObject> Bots
    {
        get
        {
            if (_bots == null)
            {
                _bots = new List<GameObject>();
            }
            return _bots;
        }
    }

    void Awake()
    {
        try
        {
            // If no object has playerObjectName, the error is logged and pl stays unset, and the
            // distance checks later use pl.position.
            pl = GameObject.Find(playerObjectName).transform;
        }
        catch (Exception e)
        {
            Debug.LogError("SpawnBot.cs -> playerObjectName is set wrong.\nmsg:\n" + e.Message);
        }
        bots = new List<GameObject>();
        // Each spawner's Awake empties the shared list, so it starts over whenever a spawner
        // awakes.
        if (Bots.Count > 0)
        {
            Bots.Clear();
        }
        // The mesh that marks the spawn point is removed, so the point is invisible at runtime.
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());
        var wtr = GameObject.Find(waterObjectName);
        if (wtr != null)
        {

            waterLevel = wtr.transform.position.y;
            // The fish mode is decided once, in Awake, from this point's height against the water
            // object's y. With no water object, the point always spawns animals.
            if (transform.position.y < waterLevel)
            {
                isFish = true;
            }
        }
    }

    void Update()
    {
        t += Time.deltaTime;
        // Every timer seconds (checked per frame, then reset to 0), one spawn attempt is made.
        if (t > timer)
        {
            t = 0f;
            if (isFish)
            {
                ProcessFish();
            }
            else
            {
                ProcessAnimal();
            }
        }
    }

    private void ProcessFish()
    {
        // Integer Range(1, 60) returns 1..59, so a fish spawn is attempted with a 1-in-59 chance
        // per tick.
        rnd = UnityEngine.Random.Range(1, randomRange);
        if (rnd == 1)
        {
            d = Vector3.Distance(pl.position, transform.position);

            // The player must be farther than dlow and nearer than dhi, 70..180 units by default.
            if (d < dhi && d > dlow)
            {
                if (Bots.Count < max)
                {
                    // Finds this spawner's own bot nearest to the point, skipping any within 0.001
                    // units of it. With no bots, the value stays 99999, so a spawn is allowed.
                    minDistance = 99999f;
                    for (int i = 0; i < bots.Count; i++)
                    {
                        d = Vector3.Distance(bots[i].transform.position, transform.position);
                        if (d > 0.001f && d < minDistance)
                        {
                            minDistance = d;
                        }
                    }
                    if (minDistance > 8f)
                    {
                        // The bot is spawned at the point with a random height offset of ±1.1
                        // units and a whole-degree yaw from 0 to 358, and its prefab is loaded
                        // from Resources/Bots.
                        g = Instantiate(Resources.Load("Bots/" + fishPrefabName), transform.position + new Vector3(0f, UnityEngine.Random.Range(-1.1f, 1.1f), 0f), Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 359), 0))) as GameObject;
                        g.transform.SetParent(transform);
                        g.name = fishPrefabName;
                        AnimalBotController nb = g.GetComponent<AnimalBotController>();
                        if (nb != null)
                        {
                            // The bot controller, if present, gets a link back to this spawn
                            // point.
                            nb.parentSpawnPoint = this;
                        }
                        bots.Add(g);
                        Bots.Add(g);
                    }
                }
            }
        }
    }
    private void ProcessAnimal()
    {
        // Range(0, 60) gives 0..59, and only values below prefabNames.Length pick a prefab. With
        // two names, each is tried with a 1-in-60 chance, so 2 in 60 in all.
        rnd = UnityEngine.Random.Range(0, randomRange);
        if (rnd < prefabNames.Length)
        {
            string botName = prefabNames[rnd];
            d = Vector3.Distance(pl.position, transform.position);

            if (d < dhi && d > dlow)
            {
                if (Bots.Count < max)
                {
                    minDistance = 99999f;
                    for (int i = 0; i < bots.Count; i++)
                    {
                        d = Vector3.Distance(bots[i].transform.position, transform.position);
                        if (d > 0.001f && d < minDistance)
                        {
                            minDistance = d;
                        }
                    }
                    if (minDistance > 8f)
                    {
                        g = Instantiate(Resources.Load("Bots/" + botName), transform.position + new Vector3(0f, UnityEngine.Random.Range(-1.1f, 1.1f), 0f), Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 359), 0))) as GameObject;
                        g.transform.SetParent(transform);
                        g.name = botName;
                        AnimalBotController nb = g.GetComponent<AnimalBotController>();
                        if (nb != null)
                        {
                            nb.parentSpawnPoint = this;
                        }
                        bots.Add(g);
                        Bots.Add(g);
                    }
                }
            }
        }
    }
}
