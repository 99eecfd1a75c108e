// The host's part: the game scene the Unity engine would load from its scene file, built in code in its plainest
// working form. It holds the objects, components and references the scripts in src/ look up (by name, by tag, by
// FindObjectOfType or through their public fields), wired as the inspector would, and the prefabs they instantiate.
// No art: one blank sprite, sound and material. No behaviour lives here: that comes from src/.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public static class GameScene
{
    /// <summary>
    /// The three blank assets are made anew on each Load and shared by every helper below, so all
    /// prefab and scene building must happen after Load sets them, or the sprites, clips and
    /// materials handed out would be null.
    /// </summary>
    static Sprite blankSprite;
    static AudioClip blankClip;
    static Material blankMaterial;
    /// <summary>
    /// Kept so that Build can give the BotAdder the same boar prefab that Load registers under
    /// Bots/BotBoar.
    /// </summary>
    static GameObject botBoar;

    // A fresh engine with PlayerPrefs in this file, the Resources prefabs and the scene "game" registered, and it loaded.
    public static void Load(string prefsPath)
    {
        // Runs before anything else is created. prefsPath names the PlayerPrefs file, and Program
        // checks whether that file already exists to decide whether a run resumes a save.
        Host.Reset(prefsPath);
        blankSprite = new Sprite { name = "blank" };
        blankClip = new AudioClip { name = "blank", length = 1f };
        blankMaterial = new Material { name = "blank" };
        // The boar keeps Bot's defaults: type Boar, tag Animal and damage 10. The wolf and the
        // fish below each change their aggressiveness, and the fish also drops fish as loot and
        // carries the Fish tag instead of Animal.
        botBoar = Bot("BotBoar", BotType.Boar, "Animal");
        Host.RegisterResource("Bots/BotBoar", botBoar);
        AnimalBotController botWolf = Bot("BotWolf", BotType.Wolf, "Animal").GetComponent<AnimalBotController>();
        botWolf.isAggressive = BotAggressiveness.Weak;
        Host.RegisterResource("Bots/BotWolf", botWolf.gameObject);
        AnimalBotController botFish = Bot("BotFish", BotType.Fish, "Fish").GetComponent<AnimalBotController>();
        botFish.lootType = ItemType.Fish;
        botFish.isAggressive = BotAggressiveness.Weak;
        Host.RegisterResource("Bots/BotFish", botFish.gameObject);
        // Build is passed as a delegate, not called here. It reads the blank assets and botBoar,
        // so those are all set above before the scene is loaded on the last line.
        Host.RegisterScene("game", Build);
        // The main menu is not part of these scripts: an empty stand-in scene that LoadMenu goes to
        Host.RegisterScene("menu", () => { });
        // Loads by the name registered just above, so the registration has to come first.
        Application.LoadLevel("game");
    }

    /// <summary>
    /// The child is parented with worldPositionStays false, so its local transform values are kept.
    /// A null parent leaves the object at the root. Hidden panels, buttons and messages in Build
    /// start closed by passing active false here.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Sets the world position and returns the same object, so calls can be nested, as in
    /// At(Child(...), x, y, z).
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every Image gets the one shared blank sprite; the active flag is passed through to Child.
    /// </summary>
    static Image Picture(GameObject parent, string name, bool active = true)
    {
        Image image = Child(parent, name, active).AddComponent<Image>();
        image.sprite = blankSprite;
        return image;
    }

    static AudioSource Sound(GameObject go)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = blankClip;
        return source;
    }

    /// <summary>
    /// Back and Indicator are built as two child pictures. indicatorImage and BarIndicator both
    /// point at the same Indicator object, once as its Image and once as its GameObject.
    /// </summary>
    static StatBar Bar(GameObject parent, string name, bool active = true)
    {
        GameObject go = Child(parent, name, active);
        StatBar bar = go.AddComponent<StatBar>();
        bar.BarBack = Picture(go, "Back").gameObject;
        bar.indicatorImage = Picture(go, "Indicator");
        bar.BarIndicator = bar.indicatorImage.gameObject;
        return bar;
    }

    // A story message: shown by the game, hidden again by HistoryPhraseRemove after its time
    static GameObject Message(GameObject parent, string name, string text)
    {
        // Starts inactive, so the text stays hidden until the game turns it on. Its
        // HistoryPhraseRemove gets a time of 5.
        GameObject go = Child(parent, name, false);
        go.AddComponent<Text>().text = text;
        go.AddComponent<HistoryPhraseRemove>().time = 5f;
        return go;
    }

    static LootItem Loot(GameObject parent, ItemType type, float x, float z, bool active = true)
    {
        // The object is named after the item type and placed at height 1. At sets a world position
        // after parenting, so x and z are not offsets from the parent: the wood under WoodSpawn,
        // itself at (2, 1, 0), lands at world (2, 1, 0), not (4, 1, 0). The Collider is what
        // Program passes to the player's OnTriggerEnter to pick the item up.
        GameObject go = At(Child(parent, type.ToString(), active), x, 1f, z);
        go.AddComponent<Collider>();
        LootItem loot = go.AddComponent<LootItem>();
        loot.type = type;
        return loot;
    }

    /// <summary>
    /// Thanks to params, a call with no ingredients gives an empty array. The same shape also
    /// serves as tree and plant loot, with the harvested item listed as its own single ingredient.
    /// </summary>
    static CraftingRecipe Recipe(ItemType result, params CraftingIngredient[] ingredients)
    {
        return new CraftingRecipe { result = result, ingredients = ingredients };
    }

    static CraftingIngredient Needs(ItemType type, int count)
    {
        return new CraftingIngredient { type = type, count = count };
    }

    /// <summary>
    /// The new() constraint lets this one helper fill the shared fields for both ItemStats and
    /// FoodStats. Every item gets the blank sprite as its inventory icon.
    /// </summary>
    static T Stats<T>(ItemType type, string name, ItemClass itemClass, ItemUsingType usingType) where T : ItemStats, new()
    {
        return new T { type = type, itemName = name, itemClass = itemClass, usingType = usingType, inventoryItemSprite = blankSprite };
    }

    /// <summary>
    /// The four amounts come in the order health, energy, fulness, water. For example, Health Pack
    /// is given 20, 10, 20 and 0.
    /// </summary>
    static FoodStats Food(ItemType type, string name, float health, float energy, float fulness, float water)
    {
        FoodStats food = Stats<FoodStats>(type, name, ItemClass.Food, ItemUsingType.Eat);
        food.healingAmount = health;
        food.energyAmount = energy;
        food.fulnessAmount = fulness;
        food.waterAmount = water;
        return food;
    }

    /// <summary>
    /// Every item that is neither a weapon nor food is given ItemClass.Accessory; only its using
    /// type differs.
    /// </summary>
    static ItemStats Other(ItemType type, string name, ItemUsingType usingType)
    {
        return Stats<ItemStats>(type, name, ItemClass.Accessory, usingType);
    }

    static Weapon Arm(ItemType type, int damage)
    {
        return new Weapon { type = type, damage = damage };
    }

    /// <summary>
    /// Builds a bot prefab with the children its AnimalBotController fields point at.
    /// AttackingPlace sits one unit ahead at local z 1. The HP bar has Red and White children, and
    /// only Red gets a renderer with the blank material. Every bot gets the blank clip for all
    /// three sounds and a damage of 10.
    /// </summary>
    static GameObject Bot(string name, BotType type, string tag)
    {
        GameObject bot = Host.Prefab(name);
        bot.tag = tag;
        GameObject place = Child(bot, "AttackingPlace");
        place.transform.localPosition = new Vector3(0f, 0f, 1f);
        GameObject hpBar = Child(bot, "HPBar");
        BotHPBar bar = hpBar.AddComponent<BotHPBar>();
        bar.redBar = Child(hpBar, "Red").transform;
        bar.redBar.gameObject.AddComponent<MeshRenderer>().material = blankMaterial;
        bar.whiteBar = Child(hpBar, "White").transform;
        bot.AddComponent<Animator>();
        bot.AddComponent<Rigidbody>();
        bot.AddComponent<Collider>();
        AnimalBotController controller = bot.AddComponent<AnimalBotController>();
        controller.type = type;
        controller.attackingPlace = place;
        controller.soundAttack = blankClip;
        controller.soundGetHit = blankClip;
        controller.soundDeath = blankClip;
        controller.damage = 10;
        return bot;
    }

    static GameObject Fireplace(GameObject parent, string name)
    {
        // A null parent makes a standalone prefab, used for gc.fireplacePrefab; otherwise the
        // fireplace becomes a scene child, as the campfire does. In both cases FireLightScript
        // starts disabled and the flames and bot border start inactive, so the fire begins unlit.
        GameObject go = parent == null ? Host.Prefab(name) : Child(parent, name);
        go.AddComponent<Collider>();
        FireLightScript fire = go.AddComponent<FireLightScript>();
        fire.enabled = false;
        fire.fireLight = Child(go, "FireLight").AddComponent<Light>();
        fire.fireObjects = new[] { Child(go, "Flames", false) };
        GameObject border = Child(go, "BotBorder", false);
        // The bot border is tagged botBorder, and its own collider, not the fireplace's, is what
        // the fire script gets.
        border.tag = "botBorder";
        fire.botBorder = border.AddComponent<Collider>();
        return go;
    }

    static GameObject Piece(string name)
    {
        // The base for building pieces: a prefab with only a renderer carrying the blank material.
        // Plant adds its own components on top.
        GameObject go = Host.Prefab(name);
        go.AddComponent<MeshRenderer>().material = blankMaterial;
        return go;
    }

    static GameObject Plant(string name, ItemType harvest)
    {
        GameObject go = Piece(name);
        go.AddComponent<Collider>();
        TreeController tree = go.AddComponent<TreeController>();
        // A plant harvests one unit of the item it is given, its seed type for all three plants in
        // Build. The Flower is linked to the same TreeController and gets a gethealthmax of 10.
        tree.loot = Recipe(harvest, Needs(harvest, 1));
        Flower flower = go.AddComponent<Flower>();
        flower.treec = tree;
        flower.gethealthmax = 10f;
        return go;
    }

    static GameObject WoodTree(GameObject parent, string name)
    {
        // As with Fireplace, a null parent gives a prefab (PineTree, for ChangeObjectToPrefab) and
        // a parent gives a scene child. Each tree yields loot of 2 wood.
        GameObject go = parent == null ? Host.Prefab(name) : Child(parent, name);
        go.AddComponent<Tree>();
        go.AddComponent<Collider>();
        go.AddComponent<TreeController>().loot = Recipe(ItemType.Wood, Needs(ItemType.Wood, 2));
        return go;
    }

    static void Build()
    {
        GameObject scene = new GameObject("Scene");
        // The root stays inactive while the whole scene is wired and is switched on only at the
        // end of Build. In Unity, components on an inactive hierarchy are not awakened until it is
        // activated, so none starts with its references still unset.
        scene.SetActive(false);

        // The HUD canvas
        GameObject canvas = Child(scene, "Canvas");
        canvas.AddComponent<Canvas>();
        GameObject hud = Child(canvas, "GAME");
        StatBar barHealth = Bar(hud, "BarHealth");
        StatBar barEnergy = Bar(hud, "BarEnergy");
        StatBar barFulness = Bar(hud, "BarFulness");
        // The oxygen bar starts hidden; UnderwaterCamera is handed it in barOxygenObjects further
        // down.
        StatBar barOxygen = Bar(hud, "BarOxygen", false);
        StatBar barWater = Bar(hud, "BarWater");
        Image xpBar = Picture(hud, "XPBar");
        Label(hud, "TextXP").gameObject.AddComponent<TextXP>().ind = xpBar;
        Label(hud, "TextLevel").gameObject.AddComponent<TextLevel>();
        // There are two scorrs labels, this one on the HUD and a second in the inventory, and they
        // are handed to the controller as sc1 and sc2.
        scorrs sc1 = Label(hud, "Scores").gameObject.AddComponent<scorrs>();
        GameObject journal = Child(hud, "LootJournal");
        Label(journal, "Text");
        GameObject lootButton = Child(hud, "LootButton", false);
        GameObject cookButton = Child(hud, "CookButton", false);
        GameObject creatorButton = Child(hud, "BTNCREATOR");
        // The boat button stays active but is scaled to zero in every axis, so it takes up no
        // visible size.
        Child(hud, "BOATBTN").AddComponent<BoatBtn>().transform.localScale = new Vector3(0f, 0f, 0f);
        Animator redEffect = Child(hud, "RedEffect").AddComponent<Animator>();
        Picture(hud, "Fader").gameObject.AddComponent<Faderr>();
        GameObject glasses = Child(hud, "Glasses", false);
        GameObject greenScreen = Child(hud, "GreenScreen", false);
        GameObject reward = Child(hud, "btnGBNHZReward");
        GBNHZbtnReward rewardButton = reward.AddComponent<GBNHZbtnReward>();
        rewardButton.text = reward.AddComponent<Text>();
        // The button's Text is filled once at build time from the component's own TextErn value.
        rewardButton.text.text = rewardButton.TextErn;
        // RewardedVideo is built as a prefab, not a scene child; the reward button only holds a
        // reference to it.
        GameObject rewardedVideo = Host.Prefab("RewardedVideo");
        rewardedVideo.AddComponent<GBNHZshowReward>();
        rewardButton.rewardedVideo = rewardedVideo;

        GameObject menu = Child(hud, "Menu", false);
        ShowHide showHide = Child(hud, "MenuButtons").AddComponent<ShowHide>();
        // ShowHide and ShowHideUrls are both given the same single menu object, each with its own
        // two buttons.
        showHide.menu = new[] { menu };
        showHide.btn1 = Child(hud, "MenuClose");
        showHide.btn2 = Child(hud, "MenuBack");
        ShowHideUrls showHideUrls = Child(hud, "UrlButtons").AddComponent<ShowHideUrls>();
        showHideUrls.menu = new[] { menu };
        showHideUrls.btn1 = Child(hud, "UrlSite");
        showHideUrls.btn2 = Child(hud, "UrlStore");

        GameObject joystick = Child(canvas, "joy2");
        // The joystick gets a Canvas of its own, nested inside the main canvas.
        joystick.AddComponent<Canvas>();
        Image joystickImage = Picture(joystick, "Joystick");
        GameObject intro = Child(canvas, "Intro", false);
        GameObject tutor = Child(canvas, "Tutor", false);
        GameObject screenWin = Child(canvas, "ScreenWin", false);
        GameObject screenLose = Child(canvas, "ScreenLose", false);
        GameObject minimap = Child(canvas, "MinimapCamera", false);
        minimap.AddComponent<Camera>();
        Child(minimap, "Marker").AddComponent<MapaPosition>();

        GameObject messages = Child(canvas, "Messages");
        // Each story phase gets one periodic message, wrapped in a one-element array for the
        // controller's four periodic text fields.
        GameObject[] bornTexts = { Message(messages, "BornHelp", "Find a way out of here") };
        GameObject[] signTexts = { Message(messages, "SignHelp", "Look for news in the town") };
        GameObject[] newspaperTexts = { Message(messages, "NewspaperHelp", "Find the radio") };
        GameObject[] radioTexts = { Message(messages, "RadioHelp", "Get the anti-radiation suit") };

        // The shop: its panel is closed; the object named Shop stays findable
        GameObject shopPanel = Child(canvas, "SHOP", false);
        // One purchase offer: 5 wood for a cost of 100. Its gc is assigned only near the end of
        // Build, once the GameController exists.
        GameObject buy = Child(shopPanel, "BuyWood");
        BuyRes buyWood = buy.AddComponent<BuyRes>();
        buyWood.imgRes = Picture(buy, "Image");
        buyWood.txtRes = Label(buy, "Name");
        buyWood.txtCount = Label(buy, "Count");
        buyWood.txtCost = Label(buy, "Cost");
        buyWood.itemt = ItemType.Wood;
        buyWood.count = 5;
        buyWood.cost = 100;
        buyWood.txt = "Wood";
        buyWood.sp = blankSprite;

        // The inventory window, open when the game starts
        GameObject inventory = Child(canvas, "Inventory");
        // Second scorrs, handed to the controller as sc2.
        scorrs sc2 = Label(inventory, "Scores").gameObject.AddComponent<scorrs>();
        GameObject backpack = Child(inventory, "Backpack");
        backpack.AddComponent<GridLayoutGroup>();
        // The inventory item prefab: its InventoryItemNameRes is pointed at the InventoryItem on
        // the same prefab.
        GameObject itemPrefab = Host.Prefab("InventoryItem");
        itemPrefab.AddComponent<Image>();
        itemPrefab.AddComponent<CanvasGroup>();
        InventoryItem item = itemPrefab.AddComponent<InventoryItem>();
        Picture(itemPrefab, "Icon");
        Label(itemPrefab, "Count");
        Label(itemPrefab, "Name").gameObject.AddComponent<InventoryItemNameRes>().inv = item;
        backpack.AddComponent<InventoryBackpack>().itemPrefab = itemPrefab;
        Child(inventory, "HotPanel").AddComponent<GridLayoutGroup>().gameObject.AddComponent<InventoryHotPanel>();
        Child(inventory, "Equipped").AddComponent<GridLayoutGroup>().gameObject.AddComponent<InventoryEquipped>();
        GameObject recipes = Child(inventory, "Recipes");
        RecipesWindow recipesWindow = recipes.AddComponent<RecipesWindow>();
        recipesWindow.recipesGridTrf = Child(recipes, "Grid").transform;
        GameObject recipeItem = Host.Prefab("RecipeItem");
        recipeItem.AddComponent<Button>();
        recipeItem.AddComponent<RecipeItem>();
        Label(recipeItem, "Text");
        recipesWindow.recipeItemPrefab = recipeItem;
        GameObject details = Child(inventory, "RecipeDetails");
        details.AddComponent<RecipeDetails>().icon = Picture(details, "Icon");
        // Builds exactly three ingredient rows, Ingredient1 to Ingredient3, each with an icon and
        // a count text. Each recipe in items.recipes needs at most two kinds of item.
        for (int i = 1; i <= 3; i++)
        {
            GameObject ingredient = Child(details, "Ingredient" + i);
            IngredientItem ingredientItem = ingredient.AddComponent<IngredientItem>();
            ingredientItem.icon = Picture(ingredient, "Icon");
            ingredientItem.countText = Label(ingredient, "Count");
        }
        GameObject slots = Child(inventory, "OldSlots");
        Child(slots, "Slot1").AddComponent<InventorySlot>();
        // Slot2 holds the draggable Item with its own CanvasGroup; Slot1 is left empty.
        GameObject slot2 = Child(slots, "Slot2");
        slot2.AddComponent<InventorySlot>();
        GameObject dragItem = Child(slot2, "Item");
        dragItem.AddComponent<CanvasGroup>();
        dragItem.AddComponent<InventoryDragHandler>();

        // The player
        GameObject player = At(Child(scene, "FPSController"), 0f, 1f, 0f);
        player.tag = "Player";
        GameObject eyes = Child(player, "FirstPersonCharacter");
        eyes.tag = "MainCamera";
        // The eyes sit 0.8 above the player's origin, at world height 1.8, and carry the
        // MainCamera tag.
        eyes.transform.localPosition = new Vector3(0f, 0.8f, 0f);
        eyes.AddComponent<Camera>();
        UnderwaterCamera underwater = eyes.AddComponent<UnderwaterCamera>();
        // Water level 0 sits at the same height as the boats, which float at -0.4, and the fish
        // spawner, which is at -5.
        underwater.waterLevel = 0f;
        underwater.fogColorUnder = new Color(0f, 0.3f, 0.5f, 1f);
        underwater.fogColorOver = Color.gray;
        underwater.barOxygenObjects = new[] { barOxygen.gameObject };
        eyes.AddComponent<BlurOptimized>();
        eyes.AddComponent<Animator>();
        eyes.AddComponent<PlayIntro>();
        GameObject buildTarget = Child(eyes, "BuildTarget");
        // BuildTarget is local to the eyes: 1.8 down and 3 ahead. Counting the eyes' world height
        // of 1.8, it sits at world height 0, three units in front of an unrotated player. Creator
        // uses it as its target.
        buildTarget.transform.localPosition = new Vector3(0f, -1.8f, 3f);
        Collider meleeTrigger = Child(eyes, "MeleeTrigger").AddComponent<Collider>();
        // The melee trigger starts disabled; Program switches it on through SwitchMeleeTrigger
        // only around its swings.
        meleeTrigger.enabled = false;
        PlayerController playerController = player.AddComponent<PlayerController>();
        WeaponController weapons = player.AddComponent<WeaponController>();
        // Weapon damages run Fists 1, PickAxe 2, Knife 3, Axe 4, Club 3, Sword 5 and Bow 4.
        // FishingPole has item stats below but no Weapon entry here.
        weapons.weapons = new[] { Arm(ItemType.Fists, 1), Arm(ItemType.PickAxe, 2), Arm(ItemType.Knife, 3), Arm(ItemType.Axe, 4), Arm(ItemType.Club, 3), Arm(ItemType.Sword, 5), Arm(ItemType.Bow, 4) };
        weapons.meleeTrigger = meleeTrigger;
        weapons.inventoryWindow = inventory;
        Child(eyes, "Hands").AddComponent<AnimationEventsHelper>().weaponController = weapons;
        player.AddComponent<FirstPersonController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<Player>();

        // The items, their stats and the recipes
        ItemsSetup items = Child(scene, "ItemsSetup").AddComponent<ItemsSetup>();
        items.weapons = new[]
        {
            Stats<ItemStats>(ItemType.Fists, "", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.PickAxe, "Pick Axe", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.Knife, "Knife", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.Axe, "Axe", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.Club, "Stone Axe", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.Sword, "Sword", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.Bow, "Bow", ItemClass.Weapon, ItemUsingType.Equip),
            Stats<ItemStats>(ItemType.FishingPole, "Fishing Pole", ItemClass.Weapon, ItemUsingType.Equip)
        };
        items.foods = new[]
        {
            Food(ItemType.Meat, "Meat", 5f, 5f, 20f, 0f),
            Food(ItemType.FriedMeat, "Fried Meat", 10f, 10f, 40f, 5f),
            Food(ItemType.Fish, "Fish", 5f, 5f, 20f, 5f),
            Food(ItemType.HealPotion, "Heal Potion", 40f, 10f, 0f, 10f),
            Food(ItemType.HealthPack, "Health Pack", 20f, 10f, 20f, 0f)
        };
        items.others = new[]
        {
            Other(ItemType.Wood, "Wood", ItemUsingType.Use),
            Other(ItemType.Stone, "Stone", ItemUsingType.Use),
            Other(ItemType.Iron, "Iron", ItemUsingType.None),
            Other(ItemType.Flower, "Flower", ItemUsingType.None),
            Other(ItemType.Bottle, "Water", ItemUsingType.Use),
            Other(ItemType.Campfire, "Campfire", ItemUsingType.Use),
            Other(ItemType.AnimalSkin, "Animal Skin", ItemUsingType.None),
            Other(ItemType.Charcoal, "Charcoal", ItemUsingType.None),
            Other(ItemType.Flint, "Flint", ItemUsingType.None),
            Other(ItemType.Fiber, "Fiber", ItemUsingType.None),
            Other(ItemType.CornSeed, "Corn", ItemUsingType.Use),
            Other(ItemType.SunflowerSeed, "Sunflower", ItemUsingType.Use),
            Other(ItemType.CarrotSeed, "Carrot", ItemUsingType.Use),
            Other(ItemType.Oil, "Oil", ItemUsingType.None),
            Other(ItemType.FirstAidAdd, "First AID", ItemUsingType.Use),
            Other(ItemType.Arrow, "Arrow", ItemUsingType.None),
            Other(ItemType.Matches, "Matches", ItemUsingType.Use),
            Other(ItemType.BFloor, "Floor", ItemUsingType.Use),
            Other(ItemType.BWall, "Wall", ItemUsingType.Use),
            Other(ItemType.BWallWD, "Door", ItemUsingType.Use),
            Other(ItemType.BWallWW, "Window", ItemUsingType.Use),
            Other(ItemType.BTable, "Big Table", ItemUsingType.Use),
            Other(ItemType.BTableM, "Table", ItemUsingType.Use),
            Other(ItemType.BTableS, "Small Table", ItemUsingType.Use),
            Other(ItemType.BStair, "Stair", ItemUsingType.Use),
            Other(ItemType.BBed, "Bed", ItemUsingType.Use),
            Other(ItemType.BBox, "Box", ItemUsingType.Use),
            Other(ItemType.BRoof, "Roof", ItemUsingType.Use),
            Other(ItemType.Sunglasses, "Sunglasses", ItemUsingType.PlayPhrase),
            Other(ItemType.TownSign, "Town Sign", ItemUsingType.PlayPhrase),
            Other(ItemType.Newspaper, "Newspaper", ItemUsingType.PlayPhrase),
            Other(ItemType.Radio, "Radio", ItemUsingType.PlayPhrase),
            Other(ItemType.AntiRadSuit, "Anti-Rad Suit", ItemUsingType.PlayPhrase),
            Other(ItemType.Portal, "Portal", ItemUsingType.PlayPhrase),
            Other(ItemType.Cave, "Cave", ItemUsingType.PlayPhrase)
        };
        // The Axe recipe needs 1 Wood and 2 Iron. The loot laid out at the end of Build includes
        // two Iron and a respawning Wood, which is what Program crafts the axe from.
        items.recipes = new[]
        {
            Recipe(ItemType.Campfire, Needs(ItemType.Wood, 2), Needs(ItemType.Stone, 1)),
            Recipe(ItemType.Axe, Needs(ItemType.Wood, 1), Needs(ItemType.Iron, 2)),
            Recipe(ItemType.BWall, Needs(ItemType.Wood, 3)),
            Recipe(ItemType.FirstAidAdd, Needs(ItemType.Flower, 1), Needs(ItemType.Fiber, 2))
        };

        // The game controller, with everything it is handed in the inspector
        GameObject controllerObject = Child(scene, "GameController");
        GameController gc = controllerObject.AddComponent<GameController>();
        Sound(controllerObject);
        // PlayerData is looked up on this object, not added, so the assignments below depend on
        // one already being there after GameController is added.
        PlayerData playerData = controllerObject.GetComponent<PlayerData>();
        playerData.underwaterCamera = underwater;
        playerData.redEffectAnimator = redEffect;
        // A chained assignment sets all five maxima to 100.
        playerData.healthMax = playerData.energyMax = playerData.fulnessMax = playerData.oxygenMax = playerData.waterMax = 100f;
        playerData.barHealth = barHealth;
        playerData.barEnergy = barEnergy;
        playerData.barFulness = barFulness;
        playerData.barOxygen = barOxygen;
        playerData.barWater = barWater;
        gc.eatSound = blankClip;
        gc.frySound = Sound(Child(controllerObject, "FrySound"));
        gc.LootButton = lootButton;
        gc.CookButton = cookButton;
        gc.BTNCREATOR = creatorButton;
        gc.playerTrf = player.transform;
        gc.playerController = playerController;
        gc.playerWeapons = weapons;
        gc.doMakeBots = true;
        // Bot making is switched on with a limit of 1.
        gc.botMax = 1;
        gc.ScreenWin = screenWin;
        gc.ScreenLose = screenLose;
        gc.tutor = tutor;
        gc.intro = intro;
        gc.GAME = hud;
        gc.SHOP = shopPanel;
        gc.joy2 = joystick;
        gc.joystickImage = joystickImage;
        gc.minimapCamera = minimap;
        gc.glasses = glasses;
        gc.MissionInfo = Label(hud, "MissionInfo");
        gc.miss = Child(hud, "Mission", false);
        gc.miss1 = Label(gc.miss, "Mission1");
        gc.miss2 = Label(gc.miss, "Mission2");
        gc.startingWeapon = ItemType.Club;
        gc.lootJournal = journal.AddComponent<LootJournal>();
        gc.sc1 = sc1;
        gc.sc2 = sc2;
        gc.bornPeriodicallyTexts = bornTexts;
        gc.townSignPeriodicallyTexts = signTexts;
        gc.newspaperPeriodicallyTexts = newspaperTexts;
        gc.radioPeriodicallyTexts = radioTexts;
        // historyMessages is indexed by each ItemType value cast to int. The array is not created
        // here, so it must already be long enough to reach these enum values.
        gc.historyMessages[(int)ItemType.Sunglasses] = Message(messages, "SunglassesMessage", "Through these glasses the air shimmers");
        gc.historyMessages[(int)ItemType.TownSign] = Message(messages, "TownSignMessage", "A town! Someone may have left news");
        gc.historyMessages[(int)ItemType.Newspaper] = Message(messages, "NewspaperMessage", "The radio station called for survivors");
        gc.historyMessages[(int)ItemType.Radio] = Message(messages, "RadioMessage", "A suit protects from radiation");
        gc.historyMessages[(int)ItemType.AntiRadSuit] = Message(messages, "AntiRadSuitMessage", "Now the zone is safe to cross");
        gc.historyMessages[(int)ItemType.Portal] = Message(messages, "PortalMessage", "Something strange is here");
        gc.historyMessages[(int)ItemType.Cave] = Message(messages, "CaveMessage", "A dark cave");

        // Prefabs the game controller places
        gc.fireplacePrefab = Fireplace(null, "Fireplace");
        gc.bTable = Piece("BTable");
        gc.bTableM = Piece("BTableM");
        gc.bTableS = Piece("BTableS");
        gc.bFloor = Piece("BFloor");
        gc.bWall = Piece("BWall");
        gc.bWallWW = Piece("BWallWW");
        gc.bWallWD = Piece("BWallWD");
        gc.bStair = Piece("BStair");
        gc.bBed = Piece("BBed");
        gc.bBox = Piece("BBox");
        gc.bRoof = Piece("BRoof");
        // Each plant is the prefab for its own seed type, and it harvests that seed.
        gc.bSunflower = Plant("Sunflower", ItemType.SunflowerSeed);
        gc.bCarrot = Plant("Carrot", ItemType.CarrotSeed);
        gc.bCorn = Plant("Corn", ItemType.CornSeed);

        // The building ghost
        Creator creator = Child(scene, "Creator").AddComponent<Creator>();
        // The ghost follows the player's transform and the BuildTarget in front of the eyes;
        // objtype starts at -1.
        creator.plrtr = player.transform;
        creator.target = buildTarget.transform;
        creator.objtype = -1;

        // Water, boats and animals
        Child(scene, "Water");
        for (int i = 1; i <= 5; i++)
        {
            // Five boats along x at 10, 20, 30, 40 and 50, with z 30 and y -0.4, just below water
            // level 0. Gravity is off.
            GameObject boat = At(Child(scene, "BOAT" + i), 10f * i, -0.4f, 30f);
            boat.AddComponent<Rigidbody>().useGravity = false;
            boat.AddComponent<Collider>();
            Boat b = boat.AddComponent<Boat>();
            b.speed = 10f;
            b.speedRot = 2f;
        }
        // There are two spawners: a land one at (100, 1, 0) and a fish one at (0, -5, 100), below
        // the water level.
        At(Child(scene, "AnimalSpawn"), 100f, 1f, 0f).AddComponent<SpawnAnimalBot>();
        At(Child(scene, "FishSpawn"), 0f, -5f, 100f).AddComponent<SpawnAnimalBot>();
        BotAdder botAdder = At(Child(scene, "BotAdder"), 20f, 1f, 0f).AddComponent<BotAdder>();
        // Uses the boar prefab Load registered, with a radius of 2.
        botAdder.bot = botBoar;
        botAdder.radius = 2f;

        // Ads and the shop
        Child(scene, "GBNHZinit").AddComponent<GBNHZinit>();
        Child(scene, "GBNHZshow").AddComponent<GBNHZshow>();
        Child(scene, "Shop").AddComponent<Shop>();
        // Assigned here rather than with the shop offer, because gc exists only from the
        // GameController section on.
        buyWood.gc = gc;

        // The story
        GameObject story = Child(scene, "Story");
        // Each story place is a collider carrying a HistoryPlace for its item type; the chained
        // call returns through the added component's gameObject.
        At(Child(story, "TownSignPlace"), 0f, 1f, 40f).AddComponent<Collider>().gameObject.AddComponent<HistoryPlace>().itemType = ItemType.TownSign;
        At(Child(story, "PortalPlace"), 60f, 1f, 60f).AddComponent<Collider>().gameObject.AddComponent<HistoryPlace>().itemType = ItemType.Portal;
        At(Child(story, "CavePlace"), -60f, 1f, 60f).AddComponent<Collider>().gameObject.AddComponent<HistoryPlace>().itemType = ItemType.Cave;
        // The newspaper, radio and suit start inactive and are handed to the controller. Only the
        // sunglasses below start out in the world, at (3, 1, 3).
        gc.newspaperObject = Loot(story, ItemType.Newspaper, 5f, 45f, false).gameObject;
        gc.radioObject = Loot(story, ItemType.Radio, 20f, 60f, false).gameObject;
        gc.antiradObject = Loot(story, ItemType.AntiRadSuit, 40f, 70f, false).gameObject;
        Loot(story, ItemType.Sunglasses, 3f, 3f);
        // The portal starts hidden at (60, 1, 65), five units past PortalPlace, and is given the
        // player controller.
        GameObject portal = At(Child(story, "Portal", false), 60f, 1f, 65f);
        portal.AddComponent<Collider>();
        portal.AddComponent<Portal>().playerController = playerController;
        gc.portal = portal;
        GameObject radiation = At(Child(scene, "RadiationZone"), 0f, 1f, -50f);
        radiation.AddComponent<Collider>();
        RadiationZone zone = radiation.AddComponent<RadiationZone>();
        // The zone sits at (0, 1, -50) with a mult of 50 and shows the green screen.
        zone.mult = 50f;
        zone.greenScreen = greenScreen;

        // A campfire, not yet lit, and loot
        At(Fireplace(scene, "Campfire"), 5f, 0f, 5f);
        GameObject loot = Child(scene, "Loot");
        GameObject woodSpawn = At(Child(loot, "WoodSpawn"), 2f, 1f, 0f);
        LootItem spawnedWood = Loot(woodSpawn, ItemType.Wood, 2f, 0f);
        // This wood is infinite and respawns through SpawnItems, with a base timer of 10 and a
        // random modifier of 2.
        spawnedWood.isFinite = false;
        SpawnItems spawnItems = woodSpawn.AddComponent<SpawnItems>();
        spawnItems.itemGO = spawnedWood.gameObject;
        spawnItems.respawnTimerBase = 10f;
        spawnItems.randomModifier = 2f;
        // Makes one loot object per entry, so Iron and Fiber each appear twice. Because At sets
        // world positions, all of them stand on the same point, (-2, 1, 2).
        foreach (ItemType type in new[] { ItemType.Stone, ItemType.Iron, ItemType.Iron, ItemType.Flower, ItemType.Fiber, ItemType.Fiber, ItemType.Bottle, ItemType.Matches, ItemType.FirstAidAdd, ItemType.CornSeed, ItemType.Campfire, ItemType.BWall, ItemType.BRoof, ItemType.HealthPack })
        {
            Loot(loot, type, -2f, 2f);
        }

        // The map parts to find, and the map that shows them
        gc.PMapa = new GameObject[6];
        for (int i = 1; i <= 6; i++)
        {
            GameObject part = At(Child(scene, "MapPart" + i), 30f * i, 1f, -30f);
            part.AddComponent<Collider>();
            PartOfMap partOfMap = part.AddComponent<PartOfMap>();
            partOfMap.iPart = i;
            partOfMap.mapa = Picture(minimap, "MapPiece" + i, false).gameObject;
            partOfMap.partmapa = Picture(minimap, "MapCover" + i).gameObject;
            partOfMap.coin = Sound(part);
            gc.PMapa[i - 1] = part;
        }

        // Small scene pieces
        SoundTrack soundTrack = Child(scene, "SoundTrack").AddComponent<SoundTrack>();
        Sound(soundTrack.gameObject);
        // Two clips, the shared blank and a second one with a length of 2.
        soundTrack.soundtrackClips = new[] { blankClip, new AudioClip { name = "blank2", length = 2f } };
        GameObject turret = Child(scene, "Turret");
        turret.AddComponent<fireturrel>();
        turret.AddComponent<rotateTurrel>();
        GameObject helicopter = Child(scene, "Helicopter");
        helicopter.AddComponent<helicfire>();
        helicopter.AddComponent<helicmove>();
        GameObject forest = Child(scene, "Forest");
        WoodTree(forest, "Tree1");
        WoodTree(forest, "Tree2");
        // The forest keeps two trees as children, and its ChangeObjectToPrefab is given the
        // separate PineTree prefab.
        forest.AddComponent<ChangeObjectToPrefab>().prefab = WoodTree(null, "PineTree");
        Child(scene, "Fish").AddComponent<FishItem>();
        AnimDeep buoy = At(Child(scene, "Buoy"), 30f, 0f, 30f).AddComponent<AnimDeep>();
        buoy.k = 0.2f;
        buoy.sp = 2f;

        // Activating the root last, once every reference above has been assigned.
        scene.SetActive(true);
    }
}
