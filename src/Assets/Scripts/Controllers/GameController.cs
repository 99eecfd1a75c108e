/*
 * Acts as the scene's central game controller. It restores and saves progress through PlayerPrefs,
 * routes every inventory change to the backpack, hot panel and recipe UI, places buildable pieces
 * and campfires, plays story phrases, and handles pausing, the intro, the tutorial, the shop and
 * scene reloads. Start sets up the session in order: it reads the level and XP, gives the starting
 * weapon and pickaxe, shows the intro, and adds the saved item counts on top. Adding goes through
 * LootTheItem(ItemType) and removal through ConsumeItem(ItemType), so the UI stays in step with
 * the counts. Replay wipes PlayerPrefs and sets restartPending, which Update turns into a scene
 * reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Awake gets PlayerData from this same GameObject with GetComponent rather than from an Inspector
/// reference, so the component has to sit beside this script.
/// </summary>
[RequireComponent(typeof(PlayerData))] // GameController automatically adds PlayerData component to GO
public class GameController : MonoBehaviour {
    
    /// <summary>
    /// Lazy singleton cache, filled on the first read of Instance.
    /// </summary>
    private static GameController _instance;

    /// <summary>
    /// Returns the cached instance when there is one. Otherwise it searches the scene for an
    /// existing GameController, and only as a last resort creates a new GameObject carrying one. A
    /// controller created that way has none of its Inspector references assigned.
    /// </summary>
    public static GameController Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<GameController>();
                if (_instance == null) {
                    GameObject ctrl = new GameObject("GameController");
                    _instance = ctrl.AddComponent<GameController>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Read by LoadMission during Start. When it is true, the game opens on the intro screen with
    /// time paused.
    /// </summary>
    public bool doPlayIntro = true;

    /// <summary>
    /// Indexed by (int)ItemType in PlayItemPhrase. The length equals the number of names in
    /// ItemType, so a lookup stays in range only while the enum values run from zero without gaps.
    /// A null slot means that item has no story message.
    /// </summary>
    public GameObject[] historyMessages = new GameObject[System.Enum.GetNames(typeof(ItemType)).Length];

    /// <summary>
    /// Gates SlowUpdate's countdown. When it is false, periodic help phrases never fire.
    /// </summary>
    public bool repeatHelpMessages = true;
    /// <summary>
    /// Used both as the InvokeRepeating delay and interval for SlowUpdate and as the amount taken
    /// off helpMessageTimer on each call, so the timer counts in step with real calls.
    /// </summary>
    public float slowRepeatRate = 5f;
    /// <summary>
    /// Length of the countdown between periodic phrases. With the defaults of 45 and 5, a phrase
    /// plays on every ninth SlowUpdate call. The story steps in PlayItemPhrase reset the countdown
    /// to this value.
    /// </summary>
    public float helpMessageTime = 45f;

    /// <summary>
    /// Composite format string. LootTheItem(ItemType) replaces {0} with the item's itemName before
    /// adding the line to the loot journal.
    /// </summary>
    public string lootPhraseFormat = "You picked up a {0}";

    public AudioClip eatSound;
    public AudioSource sound;
    public List<Collider> botsInRange;
    /// <summary>
    /// Colliders currently in pickup reach, kept up to date by ProcessLoot and drained by
    /// LootTheItem(). Entries can become null after their objects are destroyed, which is why the
    /// counts here filter out nulls.
    /// </summary>
    public List<Collider> lootsInRange;
    /// <summary>
    /// Pickup button. It is shown while ProcessLoot or LootTheItem find something in reach.
    /// </summary>
    public GameObject LootButton;
    /// <summary>
    /// Fire that the Matches case of UseItem lights by enabling this component. Nothing happens
    /// while it is null.
    /// </summary>
    public FireLightScript fireInRange;

    // Your transform is needed in several scripts
    public Transform playerTrf;
    // Your another scripts too - to prevent GetComponent use every update frame
    public PlayerController playerController;
    public WeaponController playerWeapons;
    public PlayerData playerData;
    /// <summary>
    /// doMakeBots, botMax and botNum together decide the result of CanMakeBot.
    /// </summary>
    public bool doMakeBots;
    public int botMax;
    public int botNum;
    public bool MakeBotArroundPlayer = false;
    public float botAddDelay;
    public float radius;

    public int currentLevel;

    public GameObject[] missions;

    public GameObject ScreenWin;
    public GameObject ScreenLose;

    public Text MissionInfo;

    public GameObject tutor;
    public GameObject intro;
    /// <summary>
    /// Mirrors whether the "tutor" PlayerPrefs key exists. OpenTutor refreshes it on every call.
    /// </summary>
    private bool tutorOpened;

    public GameObject GAME;
    public GameObject SHOP;
    /// <summary>
    /// Set on the first CloseShop call. It stays in memory only and changes what later CloseShop
    /// calls do.
    /// </summary>
    public bool shopOpened;

    public GameObject joy2;
    public Image joystickImage;

    public Text miss1;
    public Text miss2;

    public GameObject miss;

    /// <summary>
    /// One-shot story flags read and set by PlayItemPhrase; radioPeriodicallyTexts also waits on
    /// portalAreaUsed. Nothing in this class saves them, so they start from their serialized values
    /// on every scene load.
    /// </summary>
    public bool sunglassesUsed;
    public bool townSignUsed;
    public bool newspaperUsed;
    public bool radioUsed;
    public bool antiradUsed;
    public bool portalAreaUsed;
    public bool caveAreaUsed;
    public bool woodTaken;
    public bool stoneTaken;

    /// <summary>
    /// Story objects switched on in sequence by PlayItemPhrase: the town sign reveals the
    /// newspaper, the newspaper reveals the radio, and the radio reveals the anti-radiation suit.
    /// </summary>
    public GameObject newspaperObject;
    public GameObject radioObject;
    public GameObject antiradObject;

    /// <summary>
    /// When this is unassigned, ShowHideMap does nothing.
    /// </summary>
    public GameObject minimapCamera;

    public GameObject portal;
    public GameObject glasses;

    /// <summary>
    /// Seconds left before the next periodic phrase. SlowUpdate counts it down and resets it, and
    /// the story steps in PlayItemPhrase reset it to the full helpMessageTime.
    /// </summary>
    private float helpMessageTimer;

    /// <summary>
    /// Phrase pools, one per HistoryState, that PlayPeriodicallyPhrase chooses from. An empty pool
    /// shows nothing.
    /// </summary>
    public GameObject[] bornPeriodicallyTexts;
    public GameObject[] townSignPeriodicallyTexts;
    public GameObject[] newspaperPeriodicallyTexts;
    public GameObject[] radioPeriodicallyTexts;

    /// <summary>
    /// Shows the object named "GBNHZshow" on every fourth call. Starting at 0, the counter goes 1,
    /// 2, 3 without effect, and on the fourth call it reaches 4, passes the &gt; 3 test, resets to
    /// 0 and calls Show.
    /// </summary>
    public void AddBotCounter()
    {
        botCounter++;
        if (botCounter > 3)
        {
            botCounter = 0;
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().Show();
        }
    }

    /// <summary>
    /// Adds XP and raises the level at most once per call, even when x crosses several thresholds.
    /// The test uses the unrounded value level × √level × 75. At level 1 the threshold is 75, so 80
    /// XP gives level 2. The stored targets then become (int)(2 × 1.414) × 75 = 150 and (int)(1 ×
    /// 1) × 75 = 75.
    /// </summary>
    public void PlayerXPAdd(int x)
    {
        playerXP += x;
        if (playerXP > playerLVL * Mathf.Sqrt(playerLVL) * 75f)
        {
            playerLVL++;
            playerXPtogetLVL = (int)(playerLVL * Mathf.Sqrt(playerLVL)) * 75;
            playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 75;
        }
    }

    /// <summary>
    /// Runs before Start. It wires PlayerData into playerController, which must already be assigned
    /// in the Inspector because it is dereferenced here. It falls back to an AudioSource on this
    /// object when none is assigned, and it arms the help countdown.
    /// </summary>
    void Awake()
    {
        playerData = GetComponent<PlayerData>();
        playerController.playerData = playerData;

        if (sound == null)
        {
            sound = GetComponent<AudioSource>();
        }

        helpMessageTimer = helpMessageTime;
    }

    /// <summary>
    /// Spawned by the Campfire case and by the Wood/Stone case of UseItem.
    /// </summary>
    public GameObject fireplacePrefab;

    /// <summary>
    /// Build prefabs for UseItem. Each one is handed to Creator with a type code: floor 0, wall 1,
    /// bWallWW 2, bWallWD 3, stair 4, table 5, bTableM 6, bTableS 7, bed 8, box 9, roof 10.
    /// </summary>
    public GameObject bTable;
    public GameObject bTableM;
    public GameObject bTableS;
    public GameObject bFloor;

    public GameObject bWall;
    public GameObject bWallWW;
    public GameObject bWallWD;
    public GameObject bStair;

    public GameObject bSunflower;
    public GameObject bCarrot;
    public GameObject bCorn;
    public GameObject bBed;
    public GameObject bBox;

    public GameObject bRoof;

    /// <summary>
    /// Set to unit scale by every build case of UseItem once a piece has been handed to Creator.
    /// </summary>
    public GameObject BTNCREATOR;
    /// <summary>
    /// Start loots and equips this type. LoadItem then skips one saved unit of it, so the copy
    /// given here is not counted twice.
    /// </summary>
    public ItemType startingWeapon;
    /// <summary>
    /// Required, together with fireInRange, by the Matches case of UseItem.
    /// </summary>
    public bool canKindleFire;
    /// <summary>
    /// Required by Cook together with a Meat entry in the backpack.
    /// </summary>
    public bool canCook;//cookMeatToFriedMeat
    public GameObject CookButton;
	public AudioSource frySound;

    /// <summary>
    /// Receives one formatted line from LootTheItem(ItemType) for every unit added, including the
    /// units restored on load.
    /// </summary>
    public LootJournal lootJournal;

    /// <summary>
    /// Counter for AddBotCounter. It cycles through 0 to 3.
    /// </summary>
    public int botCounter;

    /// <summary>
    /// XP state. Start loads it, PlayerXPAdd raises it, and SaveAllItems saves playerXP and
    /// playerLVL. The two target values are recomputed from playerLVL rather than saved.
    /// </summary>
    public int playerXP;
    public int playerLVL;
    public int playerXPtogetLVL;
    public int playerXPtogetLVLprev;

    public int scoresToNewLife;
    public int scores;
    public scorrs sc1;
    public scorrs sc2;

    /// <summary>
    /// Start hides element i when the key "Mapa" + (i + 1) exists, for six keys, so the array needs
    /// at least six entries.
    /// </summary>
    public GameObject[] PMapa;

    /// <summary>
    /// Replay sets restartPending, and Update then accumulates unscaled time in restartTimer until
    /// the reload.
    /// </summary>
    private float restartTimer;
    private bool restartPending;

    private GameObject go;
    /// <summary>
    /// Snap spacing for build pieces. It is set at the top of UseItem: 2.72 for floors, walls,
    /// stairs, roofs, boxes and beds, and half of that for tables.
    /// </summary>
    private float gridStep;
    private float halfGridStep;

    /// <summary>
    /// Order matters here. The starting weapon is looted before Equip, because Equip reads it from
    /// the backpack's itemsDictionary. The intro is then shown through LoadMission. Saved counts
    /// are added afterwards, so they sit on top of the starting items. The pickaxe is not in the
    /// save lists, so it comes only from this call on each run. SlowUpdate is also scheduled here
    /// by name through InvokeRepeating.
    /// </summary>
    void Start()
    {
        // Defaults to level 1 when no level was ever saved.
        currentLevel = PlayerPrefs.HasKey("LevelCurrent") ? PlayerPrefs.GetInt("LevelCurrent") : 1;
        Debug.LogWarning("Loaded Level: " + currentLevel);

        // Load Player Exp
        playerXP = PlayerPrefs.HasKey("playerXP") ? PlayerPrefs.GetInt("playerXP") : 0;
        playerLVL = PlayerPrefs.HasKey("playerLVL") ? PlayerPrefs.GetInt("playerLVL") : 1;
        // Cumulative XP for the next level and the current level, each truncated before the
        // multiply by 75. At level 1 they are (int)1 × 75 = 75 and 0. At level 3 they are
        // (int)5.196 × 75 = 375 and (int)2.828 × 75 = 150.
        playerXPtogetLVL = (int)(playerLVL * Mathf.Sqrt(playerLVL)) * 75;
        playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 75;

        LootTheItem(startingWeapon);
        Equip(startingWeapon);
        LootTheItem(ItemType.PickAxe);

        // Useful repeat pattern with less calculations per second than Update can produce
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);

        scores = PlayerPrefs.HasKey("scores") ? PlayerPrefs.GetInt("scores") : 0;

        // May pause the game and show the intro, depending on doPlayIntro.
        LoadMission();

        // Runs after the starting items are given. Besides item counts, it also moves the player
        // and the boats to their saved transforms.
        LoadAllItems();
        // Only the presence of each key matters here; its stored value is never read.
        if (PlayerPrefs.HasKey("Mapa1"))
        {
            PMapa[0].SetActive(false);
        }
        if (PlayerPrefs.HasKey("Mapa2"))
        {
            PMapa[1].SetActive(false);
        }
        if (PlayerPrefs.HasKey("Mapa3"))
        {
            PMapa[2].SetActive(false);
        }
        if (PlayerPrefs.HasKey("Mapa4"))
        {
            PMapa[3].SetActive(false);
        }
        if (PlayerPrefs.HasKey("Mapa5"))
        {
            PMapa[4].SetActive(false);
        }
        if (PlayerPrefs.HasKey("Mapa6"))
        {
            PMapa[5].SetActive(false);
        }

        // Runs after scores has been read from PlayerPrefs.
        sc1.UpdSc();
        sc2.UpdSc();
    }

    public void RestartPP()
    {
    }
    
    /// <summary>
    /// Adds one of each listed type through LootTheItem, so each one also produces a journal line.
    /// Bottle appears twice and therefore adds two.
    /// </summary>
    private void AddItems()
    {
        // testing purpose only
        LootTheItem(ItemType.Wood);
        LootTheItem(ItemType.Stone);
        LootTheItem(ItemType.Iron);
        LootTheItem(ItemType.Flower);
        LootTheItem(ItemType.Bottle);
        LootTheItem(ItemType.Campfire);
        LootTheItem(ItemType.AnimalSkin);
        LootTheItem(ItemType.Charcoal);
        LootTheItem(ItemType.Flint);
        LootTheItem(ItemType.Fiber);
        LootTheItem(ItemType.CornSeed);
        LootTheItem(ItemType.SunflowerSeed);
        LootTheItem(ItemType.CarrotSeed);
        LootTheItem(ItemType.Oil);
        LootTheItem(ItemType.FirstAidAdd);
        LootTheItem(ItemType.BWall);
        LootTheItem(ItemType.BWallWD);
        LootTheItem(ItemType.BWallWW);
        LootTheItem(ItemType.BTable);
        LootTheItem(ItemType.BTableM);
        LootTheItem(ItemType.BTableS);
        LootTheItem(ItemType.BStair);
        LootTheItem(ItemType.Bottle);
        LootTheItem(ItemType.Axe);
        LootTheItem(ItemType.Knife);
        LootTheItem(ItemType.Bow);
        LootTheItem(ItemType.Sword);
        LootTheItem(ItemType.Arrow);
        LootTheItem(ItemType.BRoof);
        LootTheItem(ItemType.FishingPole);
        Debug.Log("OK LOADED");
    }

    /// <summary>
    /// Restores the counts for the listed types, then the player transform, then up to five boats.
    /// Types missing from this list, such as Meat, are not restored even when a key exists for
    /// them.
    /// </summary>
    private void LoadAllItems()
    {
        LoadItem(ItemType.Wood);
        LoadItem(ItemType.Stone);
        LoadItem(ItemType.Iron);
        LoadItem(ItemType.Flower);
        LoadItem(ItemType.Bottle);
        LoadItem(ItemType.Campfire);
        LoadItem(ItemType.AnimalSkin);
        LoadItem(ItemType.Charcoal);
        LoadItem(ItemType.Flint);
        LoadItem(ItemType.Fiber);
        LoadItem(ItemType.CornSeed);
        LoadItem(ItemType.SunflowerSeed);
        LoadItem(ItemType.CarrotSeed);
        LoadItem(ItemType.Oil);
        LoadItem(ItemType.BBed);
        LoadItem(ItemType.BBox);
        LoadItem(ItemType.FirstAidAdd);
        LoadItem(ItemType.BWall);
        LoadItem(ItemType.BWallWD);
        LoadItem(ItemType.BWallWW);
        LoadItem(ItemType.BTable);
        LoadItem(ItemType.BTableM);
        LoadItem(ItemType.BTableS);
        LoadItem(ItemType.BStair);
        LoadItem(ItemType.Axe);
        LoadItem(ItemType.Knife);
        LoadItem(ItemType.Bow);
        LoadItem(ItemType.Sword);
        LoadItem(ItemType.Arrow);
        LoadItem(ItemType.BRoof);
        LoadItem(ItemType.FishingPole);

        // Restores the player only when all six keys are present. Values were saved as ints, so
        // they are whole units. For example, x = 12.9 was stored as 12, and -3.7 as -3. The player
        // is placed one unit above the stored height, and both lookups need an active object named
        // "FPSController".
        if (PlayerPrefs.HasKey("PPX") && PlayerPrefs.HasKey("PPY") && PlayerPrefs.HasKey("PPZ") && PlayerPrefs.HasKey("PRX") && PlayerPrefs.HasKey("PRY") && PlayerPrefs.HasKey("PRZ"))
        {
            Vector3 ppos = new Vector3(PlayerPrefs.GetInt("PPX"), PlayerPrefs.GetInt("PPY"), PlayerPrefs.GetInt("PPZ"));
            Vector3 prot = new Vector3(PlayerPrefs.GetInt("PRX"), PlayerPrefs.GetInt("PRY"), PlayerPrefs.GetInt("PRZ"));
            GameObject.Find("FPSController").transform.position = ppos + new Vector3(0, 1, 0);
            GameObject.Find("FPSController").transform.rotation = Quaternion.Euler(prot);
        }

        Debug.Log("LOAD BOATS");
        // Boats are named BOAT1 to BOAT5, and each needs its full set of six keys. The saved PY is
        // ignored and the height is fixed at -0.4.
        for (int x = 1; x <= 5; x++)
        {
            if (PlayerPrefs.HasKey("L" + x + "PX") && PlayerPrefs.HasKey("L" + x + "PY") && PlayerPrefs.HasKey("L" + x + "PZ") && PlayerPrefs.HasKey("L" + x + "RX") && PlayerPrefs.HasKey("L" + x + "RY") && PlayerPrefs.HasKey("L" + x + "RZ"))
            {
                Vector3 ppos = new Vector3(PlayerPrefs.GetInt("L" + x + "PX"), -0.4f, PlayerPrefs.GetInt("L" + x + "PZ"));
                Vector3 prot = new Vector3(PlayerPrefs.GetInt("L" + x + "RX"), PlayerPrefs.GetInt("L" + x + "RY"), PlayerPrefs.GetInt("L" + x + "RZ"));
                GameObject.Find("BOAT" + x).transform.position = ppos;
                GameObject.Find("BOAT" + x).transform.rotation = Quaternion.Euler(prot);
            }
        }
    }

    /// <summary>
    /// Writes the player and boat transforms, the score and XP, and then every listed item count.
    /// Positions and Euler angles are cast to int, which truncates toward zero, so a yaw of 359.6
    /// is saved as 359. Every BOAT1 to BOAT5 object must be findable, or the lookup yields null.
    /// </summary>
    public void SaveAllItems()
    {
        Vector3 ppos = GameObject.Find("FPSController").transform.position;
        Vector3 prot = GameObject.Find("FPSController").transform.rotation.eulerAngles;
        PlayerPrefs.SetInt("PPX", (int)ppos.x);
        PlayerPrefs.SetInt("PPY", (int)ppos.y);
        PlayerPrefs.SetInt("PPZ", (int)ppos.z);
        PlayerPrefs.SetInt("PRX", (int)prot.x);
        PlayerPrefs.SetInt("PRY", (int)prot.y);
        PlayerPrefs.SetInt("PRZ", (int)prot.z);
        
        Debug.Log("SAVE BOATS");
        for (int x = 1; x <= 5; x++)
        {
            ppos = GameObject.Find("BOAT" + x).transform.position;
            prot = GameObject.Find("BOAT" + x).transform.rotation.eulerAngles;
            PlayerPrefs.SetInt("L" + x + "PX", (int)ppos.x);
            PlayerPrefs.SetInt("L" + x + "PY", (int)ppos.y);
            PlayerPrefs.SetInt("L" + x + "PZ", (int)ppos.z);
            PlayerPrefs.SetInt("L" + x + "RX", (int)prot.x);
            PlayerPrefs.SetInt("L" + x + "RY", (int)prot.y);
            PlayerPrefs.SetInt("L" + x + "RZ", (int)prot.z);
        }
        
        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.SetInt("playerXP", playerXP);
        PlayerPrefs.SetInt("playerLVL", playerLVL);

        // This list has to cover the types restored by LoadAllItems for them to round-trip. Bottle
        // appears twice and writes the same key twice.
        SaveItem(ItemType.Wood);
        SaveItem(ItemType.Stone);
        SaveItem(ItemType.Iron);
        SaveItem(ItemType.Flower);
        SaveItem(ItemType.Bottle);
        SaveItem(ItemType.Campfire);
        SaveItem(ItemType.AnimalSkin);
        SaveItem(ItemType.Charcoal);
        SaveItem(ItemType.Flint);
        SaveItem(ItemType.Fiber);
        SaveItem(ItemType.CornSeed);
        SaveItem(ItemType.SunflowerSeed);
        SaveItem(ItemType.CarrotSeed);
        SaveItem(ItemType.Oil);
        SaveItem(ItemType.FirstAidAdd);
        SaveItem(ItemType.BWall);
        SaveItem(ItemType.BWallWD);
        SaveItem(ItemType.BWallWW);
        SaveItem(ItemType.BTable);
        SaveItem(ItemType.BTableM);
        SaveItem(ItemType.BTableS);
        SaveItem(ItemType.BStair);
        SaveItem(ItemType.Bottle);
        SaveItem(ItemType.Axe);
        SaveItem(ItemType.Knife);
        SaveItem(ItemType.Bow);
        SaveItem(ItemType.Sword);
        SaveItem(ItemType.Arrow);
        SaveItem(ItemType.FishingPole);
        SaveItem(ItemType.BBed);
        SaveItem(ItemType.BBox);
        SaveItem(ItemType.BRoof);
    }

    /// <summary>
    /// The key is "item" plus the enum's integer value; an ItemType whose value is 3 is stored
    /// under "item3". A missing entry or a count of 0 or less is stored as 0.
    /// </summary>
    void SaveItem(ItemType it)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(it) && (InventoryBackpack.Instance.itemsDictionary[it].count) > 0)
        {
            PlayerPrefs.SetInt("item" + ((int)it), InventoryBackpack.Instance.itemsDictionary[it].count);
        }
        else
        {
            PlayerPrefs.SetInt("item" + ((int)it), 0);
        }
    }

    /// <summary>
    /// Restores a count by calling LootTheItem once per saved unit, so each unit also updates the
    /// UI and the journal. For the starting weapon the loop begins at 1: with a saved count of 3,
    /// two more are added to the one Start already gave, making 3. A missing key or a stored 0 adds
    /// nothing.
    /// </summary>
    void LoadItem(ItemType it)
    {
        int savedCount = (PlayerPrefs.HasKey("item" + ((int)it))) ? PlayerPrefs.GetInt("item" + ((int)it)) : 0;
        for (int v = (it == startingWeapon) ? 1 : 0; v < savedCount; v++) // the starting weapon is already given
        {
            LootTheItem(it);
        }
    }

    // FixedUpdate is called at a constant rate independent of the frame rate.
    // We don't need to use any Time.fixedDeltaTime or something similar - playerData does this by itself.
    void FixedUpdate() {
        // Unity stops calling FixedUpdate while Time.timeScale is 0, so the stats stop changing
        // while SetPause holds the game paused.
        playerData.UpdateStats();
    }

    /// <summary>
    /// The restart countdown uses unscaled time because Replay can be triggered while the game is
    /// paused with timeScale 0, when scaled time would never advance. After more than 0.7 s it
    /// loads the "game" scene and restores timeScale, which carries over between scenes.
    /// </summary>
    void Update()
    {
        if (restartPending)
        {
            restartTimer += Time.unscaledDeltaTime;
            if (restartTimer > 0.7f)
            {
                Application.LoadLevel("game");
                Time.timeScale = 1;
                restartPending = false;
            }
        }
    }

    /// <summary>
    /// Invoked by name from Start, so renaming it silently stops the periodic phrases. The
    /// countdown is skipped while paused. When the timer reaches zero it is rearmed and a phrase is
    /// picked for the current story state.
    /// </summary>
    void SlowUpdate() {
        if (Time.timeScale > 0f && repeatHelpMessages)
        {
            helpMessageTimer -= slowRepeatRate;
            if (helpMessageTimer <= 0f)
            {
                helpMessageTimer = helpMessageTime;

                PlayPeriodicallyPhrase(playerData.historyState);
            }
        }
    }

    /// <summary>
    /// Picks a random phrase from the pool for the given story state and activates it. The Radio
    /// pool plays only after the portal area has been visited, and states without a pool return
    /// without showing anything.
    /// </summary>
    public void PlayPeriodicallyPhrase(HistoryState state)
    {
        GameObject[] phrases;
        switch (state)
        {
            case HistoryState.Born:
                phrases = bornPeriodicallyTexts;
                break;
            case HistoryState.Sign:
                phrases = townSignPeriodicallyTexts;
                break;
            case HistoryState.Newspaper:
                phrases = newspaperPeriodicallyTexts;
                break;
            case HistoryState.Radio:

                if (portalAreaUsed == false) return;

                phrases = radioPeriodicallyTexts;
                break;
            default:
                return;
        }
        int texts = phrases.Length;
        if (texts > 0)
        {
            // Random.value can return exactly 1.0, which would give index texts, so the next line
            // clamps it. With 4 phrases, a value of 0.6 gives 2.4, truncated to 2, while a value
            // of 1.0 gives 4, clamped to 3.
            int currentText = (int)(Random.value * texts);
            if (currentText == texts) currentText = texts - 1;

            phrases[currentText].SetActive(true);
        }
    }

    /// <summary>
    /// Swaps between the game UI and the minimap camera and hides the joystick while the map is up.
    /// Without a minimap camera the call does nothing.
    /// </summary>
    public void ShowHideMap(bool on)
    {
        if (minimapCamera == null) return;

        GAME.SetActive(!on);
        minimapCamera.SetActive(on);

        if (on)
        {
            HideJOY();
        }
        else
        {
            ShowJOY();
        }
    }

    /// <summary>
    /// Needs canCook and a Meat key in the backpack dictionary. It adds one FriedMeat, removes one
    /// Meat through ConsumeItem, closes the inventory and plays the fry sound when one is set.
    /// </summary>
    public void Cook()
    {
        bool hasMeat = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat);
        if (hasMeat && canCook)//cookMeatToFriedMeat
        {
            LootTheItem(ItemType.FriedMeat);
            ConsumeItem(ItemType.Meat);

            playerWeapons.CloseInventory();
			
			if (frySound != null)
			{
				frySound.Play();
			}
        }
    }

    /// <summary>
    /// Lets a caller pass the enum's integer value, for example from a UI event that carries an
    /// int.
    /// </summary>
    public void UseItem(int type)
    {
        UseItem((ItemType)type);
    }
    
    /// <summary>
    /// Adds one unit of the result, then removes each ingredient one unit per ConsumeItem call. An
    /// ingredient entry with count 3 makes three calls, and any call that finds nothing left
    /// returns false without other effect.
    /// </summary>
    public void CraftItem(CraftingRecipe craftingRecipe)
    {
        LootTheItem(craftingRecipe.result);
        foreach (var item in craftingRecipe.ingredients)
        {
            for (int i = 0; i < item.count; i++)
            {
                ConsumeItem(item.type);
            }
        }
    }
    
    /// <summary>
    /// Every placing case first casts a ray straight down from the player. With no ground hit,
    /// nothing is spawned and nothing is consumed. Campfire, Bottle, FirstAidAdd, the seeds, Wood
    /// and Stone consume their item here, while the build cases do not. The build cases spawn the
    /// piece one unit in front of the player and pass it to the "Creator" object with a type code.
    /// </summary>
    public void UseItem(ItemType type)
    {
        // Reset on every call, because the build cases below read these fields to snap positions.
        gridStep = 2.72f;
        halfGridStep = gridStep / 2f;

        switch (type)
        {
            case ItemType.Campfire:
                RaycastHit hit;
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    Instantiate(fireplacePrefab, hit.point + playerController.transform.forward, Quaternion.identity);
                    ConsumeItem(ItemType.Campfire);
                }
                break;
            
            case ItemType.FirstAidAdd:
                // The five amounts are passed in PlayerData.ChangeStats' parameter order, which
                // Eat also uses: healing, energy, fulness, oxygen and water.
                playerData.ChangeStats(20f, 20f, 20f, 20f, 20f);
                ConsumeItem(ItemType.FirstAidAdd);
                break;
                
            case ItemType.Bottle:
                playerData.ChangeStats(0f, 10f, 5f, 10f, 10f);
                ConsumeItem(ItemType.Bottle);
                break;
                
                
            // The three seed cases differ only in prefab and item, and each one lays its plant at
            // the same fixed rotation of (0, 90, 90).
            case ItemType.CornSeed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bCorn, hit.point + playerController.transform.forward, Quaternion.identity);
                    go.transform.rotation = Quaternion.Euler(0, 90, 90);

                    ConsumeItem(ItemType.CornSeed);
                    playerWeapons.CloseInventory();
                }
                break;
            case ItemType.SunflowerSeed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bSunflower, hit.point + playerController.transform.forward, Quaternion.identity);
                    go.transform.rotation = Quaternion.Euler(0, 90, 90);

                    ConsumeItem(ItemType.SunflowerSeed);
                    playerWeapons.CloseInventory();
                }
                break;
            case ItemType.CarrotSeed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bCarrot, hit.point + playerController.transform.forward, Quaternion.identity);
                    go.transform.rotation = Quaternion.Euler(0, 90, 90);

                    ConsumeItem(ItemType.CarrotSeed);
                    playerWeapons.CloseInventory();
                }
                break;

            case ItemType.BTable:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bTable, hit.point + playerController.transform.forward, Quaternion.EulerAngles(-90, 0, 0));

                    // Snaps the yaw down to a multiple of 90 by integer truncation: a yaw of 134
                    // gives 1.49, truncated to 1, so 90; a yaw of 359 gives 270. The 270 on X
                    // matches the -90 tilt used at instantiation.
                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    // Tables snap to 1.36-unit steps horizontally and 0.25-unit steps vertically.
                    // The int cast truncates toward zero: x = 5.0 gives 3.67, truncated to 3, so
                    // 4.08; x = -5.0 gives -4.08; y = 0.6 gives 0.5.
                    go.transform.position = new Vector3((int)(go.transform.position.x / halfGridStep) * halfGridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / halfGridStep) * halfGridStep);
                    // Parks the instance far below the scene, and Creator is then given a
                    // reference to it through obj.
                    go.transform.position = new Vector3(0, -1000f, 0);
                    // Each build case does a separate GameObject.Find for "Creator", so an active
                    // object with that name and a Creator component is needed.
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    // This shrinks the Creator object itself, not the placed piece.
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 5;

                    playerWeapons.CloseInventory();
                }
                break;
            case ItemType.BTableM:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bTableM, hit.point + playerController.transform.forward, Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / halfGridStep) * halfGridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / halfGridStep) * halfGridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 6;

                    playerWeapons.CloseInventory();
                }
                break;
            case ItemType.BTableS:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bTableS, hit.point + playerController.transform.forward, Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / halfGridStep) * halfGridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / halfGridStep) * halfGridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 7;

                    playerWeapons.CloseInventory();
                }
                break;
            //BFloor
            case ItemType.BFloor:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bFloor, hit.point + playerController.transform.forward, Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    // Floors, walls, roofs, stairs, boxes and beds snap to the full 2.72 step. For
                    // example, x = 5.0 gives 1.84, truncated to 1, so 2.72.
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 0;

                    playerWeapons.CloseInventory();
                }
                break;
            
            //BWall
            case ItemType.BWall:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    // Walls, roofs, boxes and beds spawn one unit higher than tables, floors and
                    // stairs.
                    go = (GameObject)Instantiate(bWall, hit.point + playerController.transform.forward + new Vector3(0f, 1f, 0f), Quaternion.identity);
                    
                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 1;

                    playerWeapons.CloseInventory();
                }
                break;
            case ItemType.BWallWD:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bWallWD, hit.point + playerController.transform.forward + new Vector3(0f, 1f, 0f), Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 3;

                    playerWeapons.CloseInventory();
                }
                break;
            case ItemType.BWallWW:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bWallWW, hit.point + playerController.transform.forward + new Vector3(0f, 1f, 0f), Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 2;

                    playerWeapons.CloseInventory();
                }
                break;


            //BRoof
            case ItemType.BRoof:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bRoof, hit.point + playerController.transform.forward + new Vector3(0f, 1f, 0f), Quaternion.identity);

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 10;

                    playerWeapons.CloseInventory();
                }
                break;



            //BStair
            case ItemType.BStair:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bStair, hit.point + playerController.transform.forward, Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 4;

                    playerWeapons.CloseInventory();
                }
                break;
            
            //BBox
            case ItemType.BBox:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bBox, hit.point + playerController.transform.forward + new Vector3(0f, 1f, 0f), Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 9;

                    playerWeapons.CloseInventory();
                }
                break;
            
            //BBed
            case ItemType.BBed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                {
                    go = (GameObject)Instantiate(bBed, hit.point + playerController.transform.forward + new Vector3(0f, 1f, 0f), Quaternion.EulerAngles(-90, 0, 0));

                    go.transform.rotation = Quaternion.Euler(270, (int)(playerTrf.rotation.eulerAngles.y / 90) * 90, 0);
                    go.transform.position = new Vector3((int)(go.transform.position.x / gridStep) * gridStep, (int)(go.transform.position.y / 0.25f) * 0.25f, (int)(go.transform.position.z / gridStep) * gridStep);
                    go.transform.position = new Vector3(0, -1000f, 0);
                    GameObject.Find("Creator").GetComponent<Creator>().obj = go;
                    GameObject.Find("Creator").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    BTNCREATOR.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject.Find("Creator").GetComponent<Creator>().objtype = 8;

                    playerWeapons.CloseInventory();
                }
                break;
                
            // Using either Wood or Stone builds a fireplace when both keys are in the backpack,
            // and it consumes one of each. Only the presence of the keys is checked here; the
            // counts are not.
            case ItemType.Wood:
            case ItemType.Stone:
                bool hasWood = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Wood);
                bool hasStone = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stone);
                if (hasWood && hasStone)
                {
                    if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                    {
                        Instantiate(fireplacePrefab, hit.point + playerController.transform.forward, Quaternion.identity);
                        ConsumeItem(ItemType.Wood);
                        ConsumeItem(ItemType.Stone);
                        playerWeapons.CloseInventory();
                    }
                }
                break;
            // Lights the nearby fire by enabling its FireLightScript. The matches are not
            // consumed.
            case ItemType.Matches:
                if (canKindleFire && fireInRange != null)
                {
                    fireInRange.enabled = true;
                    playerWeapons.CloseInventory();
                }
                break;
        }
    }

    /// <summary>
    /// Integer-value overload, for callers that only have an int.
    /// </summary>
    public void PlayItemPhrase(int type)
    {
        PlayItemPhrase((ItemType)type);
    }

    /// <summary>
    /// Shows the item's story message and advances the story. TownSign moves to Sign and reveals
    /// the newspaper, Newspaper moves to Newspaper and reveals the radio, Radio moves to Radio and
    /// reveals the anti-radiation suit, and AntiRadSuit moves to AntiRad. Each step resets the help
    /// countdown, so the next periodic phrase waits a full interval. Newspaper, Radio and the
    /// default case show their message on every call; the rest show it only once.
    /// </summary>
    public void PlayItemPhrase(ItemType type)
    {
        GameObject go = historyMessages[(int)type];
        
        if (go == null) return; // Do nothing if empty history message for this ITEM in array
        
        switch (type)
        {
            case ItemType.Sunglasses:
                if (!sunglassesUsed)
                {
                    go.SetActive(true);
                    sunglassesUsed = true;
                }
                
                // Toggles the portal and the glasses on every use, not just the first. The toggle
                // is based on activeInHierarchy, so an object whose parent is inactive reads as
                // off and gets SetActive(true).
                bool isActive = portal.activeInHierarchy;
                portal.SetActive(!isActive);

                isActive = glasses.activeInHierarchy;
                glasses.SetActive(!isActive);
                break;
            case ItemType.TownSign:
                if (!townSignUsed)
                {
                    go.SetActive(true);
                    townSignUsed = true;
                    playerData.historyState = HistoryState.Sign;
                    helpMessageTimer = helpMessageTime;
                    
                    newspaperObject.SetActive(true);
                }
                break;
            case ItemType.Newspaper:
                if (!newspaperUsed)
                {
                    newspaperUsed = true;
                    playerData.historyState = HistoryState.Newspaper;
                    helpMessageTimer = helpMessageTime;
                    
                    radioObject.SetActive(true);
                }
                go.SetActive(true);
                break;
            case ItemType.Radio:
                if (!radioUsed)
                {
                    radioUsed = true;
                    playerData.historyState = HistoryState.Radio;
                    helpMessageTimer = helpMessageTime;

                    antiradObject.SetActive(true);
                }
                go.SetActive(true);
                break;
            case ItemType.AntiRadSuit:
                if (!antiradUsed)
                {
                    antiradUsed = true;
                    playerData.historyState = HistoryState.AntiRad;
                    helpMessageTimer = helpMessageTime;
                    go.SetActive(true);
                }
                else
                {
                    // Later uses of the suit only flip the glasses object on or off.
                    bool isEnabled = glasses.activeInHierarchy;
                    glasses.SetActive(!isEnabled);
                }
                
                break;
            case ItemType.Portal:
                if (!portalAreaUsed)
                {
                    go.SetActive(true);
                    portalAreaUsed = true;
                }
                break;
            case ItemType.Cave:
                if (!caveAreaUsed)
                {
                    go.SetActive(true);
                    caveAreaUsed = true;
                }
                break;
            
            case ItemType.Wood:
                if (!woodTaken)
                {
                    go.SetActive(true);
                    woodTaken = true;
                }
                break;
            case ItemType.Stone:
                if (!stoneTaken)
                {
                    go.SetActive(true);
                    stoneTaken = true;
                }
                break;
            
            default:
                go.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Tracks the colliders in pickup reach. It adds a collider when isEnter is true and removes it
    /// otherwise, ignoring duplicates. On exit the button is first hidden and then shown again if
    /// any non-null entry remains.
    /// </summary>
    public void ProcessLoot(Collider other, bool isEnter)
    {
        LootButton.SetActive(isEnter);
        if (isEnter) {
            if (!lootsInRange.Contains(other)) // isn't in ranged already?
                lootsInRange.Add(other);
        }
        else {
            if (lootsInRange.Contains(other)) // is in ranged already?
                lootsInRange.Remove(other);
            LootButton.SetActive(lootsInRange.Count(l => l != null) > 0);
        }
    }

    /// <summary>
    /// Picks up the first non-null collider in reach. A LootItem with a parentSI is taken out of
    /// the list and its parentSI is hidden. A LootItem that is finite, or a collider with no
    /// LootItem at all, is destroyed; the latter gives nothing. When no non-null entry remains, the
    /// list is cleared of stale nulls and the button is hidden.
    /// </summary>
    public void LootTheItem()
    {
        if (lootsInRange.Count(l => l != null) > 0)
        {
            Collider item = lootsInRange.FirstOrDefault(l => l != null);
            LootItem lootItem = item.GetComponent<LootItem>();
            if (lootItem != null)
                LootTheItem(lootItem); // Get the Item
            
            if (lootItem != null && lootItem.parentSI != null) // This loot comes back after its timer
            {
                lootsInRange.Remove(item);
                lootItem.parentSI.SetActive(false);
            }
            if (lootItem == null || lootItem.isFinite) // This loot is only one for pickup
            {
                if (lootsInRange.Contains(item)) //is in ranged already?
                    lootsInRange.Remove(item);
                Destroy(item.gameObject);
            }
            if (lootsInRange.Count <= 0)
                LootButton.SetActive(false);
        }
        else
        {
            LootButton.SetActive(false);
            lootsInRange.Clear();
        }
    }

    /// <summary>
    /// Adds exactly one unit: the new count is the current count plus 1, or 1 when the type has no
    /// entry yet. The same count is pushed to the backpack and the hot panel, recipe availability
    /// is refreshed, and a journal line is written. The type needs an entry in ItemsSetup for its
    /// name.
    /// </summary>
    public void LootTheItem(ItemType type)
    {
        InventoryBackpack.Instance.gridLayoutGroup.enabled = true; //forced update of inventory
        
        int count = (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type)) ? (InventoryBackpack.Instance.itemsDictionary[type].count + 1) : 1;
        
        InventoryBackpack.Instance.UpdateItemCount(type, count);
        InventoryHotPanel.Instance.UpdateItemCount(type, count);

        RecipeDetails.Instance.UpdateCount();
        RecipesWindow.Instance.UpdateAvailability();
        
        lootJournal.AddText(string.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
    }
    
    public void UpdateItems()
    {
        
    }

    /// <summary>
    /// Adds one unit of the loot's type. The pickup object itself is dealt with by LootTheItem().
    /// </summary>
    public void LootTheItem(LootItem item)
    {
        LootTheItem(item.type);
    }

    /// <summary>
    /// Removes one unit only when the type has a positive count. A count of 1 makes the backpack
    /// remove the item, while the hot panel is told 0. It returns false and touches no UI when
    /// there is nothing to remove, which is how Eat avoids applying food the player does not have.
    /// </summary>
    public bool ConsumeItem(ItemType type)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) && (InventoryBackpack.Instance.itemsDictionary[type].count > 0))
        {
            int count = InventoryBackpack.Instance.itemsDictionary[type].count;
            count--;
            
            InventoryBackpack.Instance.RemoveItem(type);
            InventoryHotPanel.Instance.UpdateItemCount(type, count);

            RecipeDetails.Instance.UpdateCount();
            RecipesWindow.Instance.UpdateAvailability();
            
            Debug.Log("Consume Item: " + type);

            return true;
        }
        return false;   
    }

    /// <summary>
    /// Integer-value overload of ConsumeItem(ItemType).
    /// </summary>
    public bool ConsumeItem(int ind)
    {
        return ConsumeItem((ItemType)ind);
    }

    /// <summary>
    /// Works on playerData.counterGathered, indexed by the enum value, rather than on the backpack.
    /// It decrements only a positive count and returns false otherwise.
    /// </summary>
    public bool ConsumeItem(LootItem item)
    {
        if (playerData.counterGathered[(int)item.type] > 0)
        {
            playerData.counterGathered[(int)item.type]--;
            UpdateInventoryCount(item);
            Debug.Log("Consume Item: " + item.type);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clones the backpack's entry for the type, points the clone back at the backpack, adds it to
    /// the equipped panel and switches the active weapon. The type must already be in the
    /// backpack's itemsDictionary, which is why Start loots the weapon first.
    /// </summary>
    public void Equip(ItemType type)
    {
        InventoryItem itemPrefab = InventoryBackpack.Instance.itemsDictionary[type];
        InventoryItem item = Instantiate(itemPrefab);
        item.parentInventory = InventoryBackpack.Instance;
        InventoryEquipped.Instance.AddItem(item);
        playerWeapons.ChangeWeaponTo(type);
    }

    /// <summary>
    /// Only items whose stats are FoodStats can be eaten. The stats change only when ConsumeItem
    /// actually removed a unit. The shared AudioSource gets eatSound as its clip before playing,
    /// replacing whatever clip it had.
    /// </summary>
    public void Eat(ItemType type)
    {
        ItemStats item = ItemsSetup.Instance.itemsDictionary[type];

        if (item is FoodStats)
        {
            FoodStats food = item as FoodStats;
            if (ConsumeItem(type))
            {
                playerData.ChangeStats(food.healingAmount, food.energyAmount, food.fulnessAmount, food.oxygenAmount, food.waterAmount);
                if (sound != null && eatSound != null)
                {
                    sound.clip = eatSound;
                    sound.Play();
                }
            }
        }
    }

    /// <summary>
    /// Integer-value overload of Eat(ItemType).
    /// </summary>
    public void Eat(int ind)
    {
        Eat((ItemType)ind);
    }

    // Update the inventory count value for this loot type
    public void UpdateInventoryCount(LootItem item)
    {
    }

    /// <summary>
    /// Coroutine that hides the mission details panel after three seconds. WaitForSeconds follows
    /// scaled time, so the wait does not progress while timeScale is 0.
    /// </summary>
    IEnumerator HideMissionDetails()
    {
        yield return new WaitForSeconds(3f);
        miss.SetActive(false);
    }

    /// <summary>
    /// Showing the intro pauses time, hides the game UI and makes the joystick's first child image
    /// fully transparent. Closing it does the reverse, restores full opacity and puts the story at
    /// Born, so periodic phrases start from the born pool.
    /// </summary>
    public void SwitchIntro(bool on)
    {
        SetPause(!on);
        GAME.SetActive(!on);
        intro.SetActive(on);
        
        Color n = Color.white;
        if (on) n.a = 0f;
        joy2.transform.GetChild(0).GetComponent<Image>().color = n;

        if (!on)
        {
            playerData.historyState = HistoryState.Born;
        }
    }

    /// <summary>
    /// Shows the tutorial and pauses only when the "tutor" key is absent, then writes the key so
    /// later calls just unpause. Replay writes the key as well, so a restarted game skips the
    /// tutorial.
    /// </summary>
    public void OpenTutor()
    {
        tutorOpened = PlayerPrefs.HasKey("tutor");
        
        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            tutor.SetActive(true);
            SetPause(true);
            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }

    /// <summary>
    /// Both paths hide the shop and save its prefs through the object named "Shop". The first close
    /// in a session opens the tutorial and marks shopOpened, and any later close hides the game UI
    /// instead.
    /// </summary>
    public void CloseShop()
    {
        if (shopOpened)
        {
            SHOP.SetActive(false);
            GameObject shopObject = GameObject.Find("Shop");
            shopObject.GetComponent<Shop>().SaveShopPrefs();
            GAME.SetActive(false);
        }
        else
        {
            SHOP.SetActive(false);
            GameObject shopObject = GameObject.Find("Shop");
            shopObject.GetComponent<Shop>().SaveShopPrefs();
            
            OpenTutor();
            
            shopOpened = true;
        }
    }

    /// <summary>
    /// Shows the game UI, opens the Shop component, shows the shop panel and pauses time.
    /// </summary>
    void StartShop()
    {
        GAME.SetActive(true);
        GameObject shopObject = GameObject.Find("Shop");
        Shop shopComponent = shopObject.GetComponent<Shop>();

        shopComponent.Open();

        SHOP.SetActive(true);
        SetPause(true);
    }

    /// <summary>
    /// Disables the joystick canvas and image rather than deactivating the object. SetPause and
    /// ShowHideMap both go through this method and ShowJOY.
    /// </summary>
    public void HideJOY()
    {
        joy2.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }

    public void ShowJOY()
    {
        joy2.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }

    /// <summary>
    /// The intro is the only thing loaded here, and only when doPlayIntro is set.
    /// </summary>
    public void LoadMission()
    {
        if (doPlayIntro == true) 
            SwitchIntro(true);
    }

    /// <summary>
    /// Saves the magazine counts of the first seven weapons under w1 to w7, plus the money, so
    /// playerWeapons.weapons needs at least seven entries. It then loads the menu and resets
    /// timeScale, because a paused timeScale would carry over into the new scene.
    /// </summary>
    public void LoadMenu()
    {
        PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
        PlayerPrefs.SetInt("money", playerController.money);
        Application.LoadLevel("menu");
        Time.timeScale = 1f;
    }
    public void Replay()
    {
        // DeleteAll clears every key, including the ones named below.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteKey("PPX");
        PlayerPrefs.DeleteKey("PPY");
        PlayerPrefs.DeleteKey("PPZ");
        PlayerPrefs.DeleteKey("PRX");
        PlayerPrefs.DeleteKey("PRY");
        PlayerPrefs.DeleteKey("PRZ");
        PlayerPrefs.DeleteKey("L1PX");
        PlayerPrefs.DeleteKey("L1PY");
        PlayerPrefs.DeleteKey("L1PZ");
        PlayerPrefs.DeleteKey("L1RX");
        PlayerPrefs.DeleteKey("L1RY");
        PlayerPrefs.DeleteKey("L1RZ");
        PlayerPrefs.DeleteKey("L2PX");
        PlayerPrefs.DeleteKey("L2PY");
        PlayerPrefs.DeleteKey("L2PZ");
        PlayerPrefs.DeleteKey("L2RX");
        PlayerPrefs.DeleteKey("L2RY");
        PlayerPrefs.DeleteKey("L2RZ");
        PlayerPrefs.DeleteKey("L3PX");
        PlayerPrefs.DeleteKey("L3PY");
        PlayerPrefs.DeleteKey("L3PZ");
        PlayerPrefs.DeleteKey("L3RX");
        PlayerPrefs.DeleteKey("L3RY");
        PlayerPrefs.DeleteKey("L3RZ");
        PlayerPrefs.DeleteKey("L4PX");
        PlayerPrefs.DeleteKey("L4PY");
        PlayerPrefs.DeleteKey("L4PZ");
        PlayerPrefs.DeleteKey("L4RX");
        PlayerPrefs.DeleteKey("L4RY");
        PlayerPrefs.DeleteKey("L4RZ");
        PlayerPrefs.DeleteKey("L5PX");
        PlayerPrefs.DeleteKey("L5PY");
        PlayerPrefs.DeleteKey("L5PZ");
        PlayerPrefs.DeleteKey("L5RX");
        PlayerPrefs.DeleteKey("L5RY");
        PlayerPrefs.DeleteKey("L5RZ");

        PlayerPrefs.DeleteKey("scores");
        PlayerPrefs.DeleteKey("playerXP");
        PlayerPrefs.DeleteKey("playerLVL");

        // Item keys are removed per type with the same "item" naming as SaveItem.
        ClearItem(ItemType.Wood);
        ClearItem(ItemType.Stone);
        ClearItem(ItemType.Iron);
        ClearItem(ItemType.Flower);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Campfire);
        ClearItem(ItemType.AnimalSkin);
        ClearItem(ItemType.Charcoal);
        ClearItem(ItemType.Flint);
        ClearItem(ItemType.Fiber);
        ClearItem(ItemType.CornSeed);
        ClearItem(ItemType.SunflowerSeed);
        ClearItem(ItemType.CarrotSeed);
        ClearItem(ItemType.Oil);
        ClearItem(ItemType.FirstAidAdd);
        ClearItem(ItemType.BWall);
        ClearItem(ItemType.BWallWD);
        ClearItem(ItemType.BWallWW);
        ClearItem(ItemType.BTable);
        ClearItem(ItemType.BTableM);
        ClearItem(ItemType.BTableS);
        ClearItem(ItemType.BStair);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Axe);
        ClearItem(ItemType.Knife);
        ClearItem(ItemType.Bow);
        ClearItem(ItemType.Sword);
        ClearItem(ItemType.Arrow);
        ClearItem(ItemType.FishingPole);
        ClearItem(ItemType.BBed);
        ClearItem(ItemType.BBox);
        ClearItem(ItemType.BRoof);

        // Written after the wipe so that they survive it. With "tutor" set, OpenTutor skips the
        // tutorial after the reload.
        PlayerPrefs.SetString("tutor", "true");
        Debug.Log("DELETOOL");
        PlayerPrefs.SetInt("t", 1);
        // Update performs the actual reload once 0.7 s of unscaled time has passed.
        restartPending = true;
    }

    /// <summary>
    /// Removes the key that SaveItem and LoadItem use for this type.
    /// </summary>
    void ClearItem(ItemType it)
    {
        PlayerPrefs.DeleteKey("item" + ((int)it));
    }

    /// <summary>
    /// Pausing sets timeScale to 0, which also stops FixedUpdate and therefore the stats updates.
    /// It marks the game as paused in PlayerData and hides the joystick. Resuming restores
    /// timeScale to 1 and shows the joystick again.
    /// </summary>
    public void SetPause(bool on)
    {
        if (on)
        {
            Time.timeScale = 0f;
            playerData.gameState = GameState.Pause;
            HideJOY();
        }
        else
        {
            Time.timeScale = 1f;
            playerData.gameState = GameState.Play;

            ShowJOY();
        }
    }
    
    /// <summary>
    /// Switches the world's actors on or off together. Player-tagged bots and Animal-tagged animals
    /// are switched only while their health is above zero, so dead ones stay as they are. Every
    /// Player- or Animal-tagged object must carry the matching component. Turret and helicopter
    /// scripts are switched through their isActive field, and only instances found by
    /// FindObjectsOfType, which returns active objects, are affected.
    /// </summary>
    public void TurnEverythingOn(bool on)
    {
        // Bots 
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject go in gos)
        {
            if (go.GetComponent<Player>().health > 0)
            {
                go.GetComponent<Player>().SetActive(on);
            }
        }

        // Animals
        GameObject[] ago = GameObject.FindGameObjectsWithTag("Animal");
        foreach (GameObject go in ago)
        {
            if (go.GetComponent<AnimalBotController>().healthCurrent > 0)
            {
                go.GetComponent<AnimalBotController>().SetActive(on);
            }
        }

        // Arcade stuff
        fireturrel[] fts = FindObjectsOfType<fireturrel>();
        foreach (fireturrel ft in fts)
        {
            ft.isActive = on;
        }
        
        rotateTurrel[] rts = FindObjectsOfType<rotateTurrel>();
        foreach (rotateTurrel rt in rts)
        {
            rt.isActive = on;
        }
        
        helicfire[] hfs = FindObjectsOfType<helicfire>();
        foreach (helicfire hf in hfs)
        {
            hf.isActive = on;
        }
        
        helicmove[] hms = FindObjectsOfType<helicmove>();
        foreach (helicmove hm in hms)
        {
            hm.isActive = on;
        }
    }

    /// <summary>
    /// True only while bot creation is enabled and botNum is below botMax. With botMax 5, a botNum
    /// of 4 allows one more bot, and a botNum of 5 returns false.
    /// </summary>
    public bool CanMakeBot()
    {
        return (doMakeBots == true) && (botNum < botMax);
    }
}
