/*
 * Covers start-up from PlayerPrefs, the intro, tutorial and pause, the map, levelling, saving,
 * replay and the way back to the menu. GameTest's constructor has already started one game on this
 * test's prefs file, so a test that needs other prefs writes them and calls StartGame again. A
 * second StartGame on the same file is also how a test sees what a save or a first tutorial left
 * behind. Tests that skip Play act while the intro is still showing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// Prefs are written before the second StartGame so start-up reads them. At level 2 the next
    /// threshold is 150 and the previous 75. The stats start full, both score texts read 40, a Club
    /// and a PickAxe are given with the Club equipped and in hand, and the intro is up with GAME
    /// hidden and joy2's first child transparent. With Mapa3 set PMapa[2] is hidden while PMapa[0]
    /// shows.
    /// </summary>
    [Fact]
    public void StartReadsThePrefsFillsTheStatsAndShowsTheIntro()
    {
        PlayerPrefs.SetInt("playerLVL", 2);
        PlayerPrefs.SetInt("playerXP", 90);
        PlayerPrefs.SetInt("scores", 40);
        PlayerPrefs.SetInt("Mapa3", 1);
        StartGame();

        Assert.Equal(100, data.barHealth.pcur);
        Assert.Equal(1f, data.barEnergy.indicatorImage.fillAmount);
        Assert.Equal(new[] { 2, 90, 150, 75 }, new[] { gc.playerLVL, gc.playerXP, gc.playerXPtogetLVL, gc.playerXPtogetLVLprev });
        Assert.Equal("40", gc.sc1.GetComponent<Text>().text);
        Assert.Equal("40", gc.sc2.GetComponent<Text>().text);
        Assert.Equal(1, Count(ItemType.Club));
        Assert.Equal(1, Count(ItemType.PickAxe));
        Assert.True(InventoryEquipped.Instance.itemsDictionary.ContainsKey(ItemType.Club));
        Assert.Equal(ItemType.Club, gc.playerWeapons.weapons[gc.playerWeapons.currentWeapon].type);
        Assert.True(gc.intro.activeSelf);
        Assert.False(gc.GAME.activeSelf);
        Assert.Equal(0f, gc.joy2.transform.GetChild(0).GetComponent<Image>().color.a);
        Assert.False(gc.PMapa[2].activeSelf);
        Assert.True(gc.PMapa[0].activeSelf);
    }

    /// <summary>
    /// The tutor pref marks the tutorial as seen, and historyState is set to Radio to show that
    /// SwitchIntro(false) resets it to Born. Closing the intro shows GAME and makes joy2's image
    /// opaque; OpenTutor then leaves time running in the Play state. SetPause(true) stops time and
    /// turns off joy2's Canvas and the joystick image.
    /// </summary>
    [Fact]
    public void ClosingTheIntroLeadsIntoPlayAndPauseStopsTime()
    {
        PlayerPrefs.SetString("tutor", "true");
        data.historyState = HistoryState.Radio;
        gc.SwitchIntro(false);
        Assert.False(gc.intro.activeSelf);
        Assert.True(gc.GAME.activeSelf);
        Assert.Equal(HistoryState.Born, data.historyState);
        Assert.Equal(1f, gc.joy2.transform.GetChild(0).GetComponent<Image>().color.a);
        gc.OpenTutor();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.Play, data.gameState);
        Assert.True(gc.joystickImage.enabled);

        gc.SetPause(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(gc.joy2.GetComponent<Canvas>().enabled);
        Assert.False(gc.joystickImage.enabled);
    }

    /// <summary>
    /// With no tutor pref the first OpenTutor shows the tutorial and stops time. The second
    /// StartGame reads the same prefs file and the tutorial stays hidden with time at 1, so the
    /// first showing was recorded there.
    /// </summary>
    [Fact]
    public void TutorialShowsOnlyTheFirstTime()
    {
        gc.SwitchIntro(false);
        gc.OpenTutor();
        Assert.True(gc.tutor.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        StartGame();
        gc.SwitchIntro(false);
        gc.OpenTutor();
        Assert.False(gc.tutor.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// The map takes the place of the game view: the minimap camera shows while GAME and the
    /// joystick image hide, and the reverse on false. The intro's object is kept before
    /// FinishCamera because its PlayIntro is removed; after one frame, when Destroy has taken
    /// effect, PlayIntro, the Animator and BlurOptimized are gone from it.
    /// </summary>
    [Fact]
    public void MapShowsAndHidesAndTheIntroCameraFinishes()
    {
        Play();
        gc.ShowHideMap(true);
        Assert.True(gc.minimapCamera.activeSelf);
        Assert.False(gc.GAME.activeSelf);
        Assert.False(gc.joystickImage.enabled);
        gc.ShowHideMap(false);
        Assert.False(gc.minimapCamera.activeSelf);
        Assert.True(gc.GAME.activeSelf);

        PlayIntro intro = Object.FindObjectOfType<PlayIntro>();
        GameObject eyes = intro.gameObject;
        intro.FinishCamera();
        Host.Step();
        Assert.Null(eyes.GetComponent<PlayIntro>());
        Assert.Null(eyes.GetComponent<Animator>());
        Assert.Null(eyes.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>());
    }

    /// <summary>
    /// At 75 XP, the value that becomes the previous threshold at level 2, the level stays 1, so it
    /// rises only past the threshold; 5 more make 80 and level 2, next threshold 150. The bar fills
    /// by progress within the level: (80 - 75) / (150 - 75) = 5/75.
    /// </summary>
    [Fact]
    public void XPRaisesTheLevelPastItsThresholdAndTheTextsShowIt()
    {
        Play();
        gc.PlayerXPAdd(75);
        Assert.Equal(1, gc.playerLVL);
        gc.PlayerXPAdd(5);
        Host.Step();
        Assert.Equal(2, gc.playerLVL);
        Assert.Equal(150, gc.playerXPtogetLVL);
        Assert.Equal(75, gc.playerXPtogetLVLprev);
        Assert.Equal("80/150", Object.FindObjectOfType<TextXP>().GetComponent<Text>().text);
        Assert.Equal("2", Object.FindObjectOfType<TextLevel>().GetComponent<Text>().text);
        Assert.Equal(5f / 75f, Object.FindObjectOfType<TextXP>().ind.fillAmount, 4);
    }

    /// <summary>
    /// Items, scores, XP and the positions of the player and BOAT2 go into SaveAllItems; after a
    /// fresh StartGame they come back, except that the player stands one unit higher than saved, at
    /// y 2 instead of 1.
    /// </summary>
    [Fact]
    public void ASaveComesBackOnceAtTheNextStart()
    {
        Play();
        Give(ItemType.Bottle, 2);
        Give(ItemType.Wood, 3);
        gc.scores = 70;
        gc.PlayerXPAdd(30);
        player.transform.position = new Vector3(12f, 1f, -7f);
        GameObject.Find("BOAT2").transform.position = new Vector3(40f, -0.4f, 9f);
        gc.SaveAllItems();

        StartGame();
        Assert.Equal(2, Count(ItemType.Bottle));
        Assert.Equal(3, Count(ItemType.Wood));
        Assert.Equal(70, gc.scores);
        Assert.Equal(30, gc.playerXP);
        Assert.Equal(new Vector3(12f, 2f, -7f), player.transform.position);
        Assert.Equal(new Vector3(40f, -0.4f, 9f), GameObject.Find("BOAT2").transform.position);
    }

    /// <summary>
    /// Replay deletes the saved item counts and the Mapa keys but keeps tutor. After a second the
    /// old GameController is destroyed, seen through Unity's == null, and a new instance starts
    /// with no Wood.
    /// </summary>
    [Fact]
    public void ReplayClearsTheSaveAndReloadsTheGame()
    {
        Play();
        Give(ItemType.Wood);
        gc.SaveAllItems();
        PlayerPrefs.SetInt("Mapa1", 1);
        GameController before = gc;
        gc.Replay();
        Assert.False(PlayerPrefs.HasKey("item" + (int)ItemType.Wood));
        Assert.False(PlayerPrefs.HasKey("Mapa1"));
        Assert.True(PlayerPrefs.HasKey("tutor"));
        Seconds(1f);
        Assert.True(before == null);
        Assert.NotNull(GameController.Instance);
        Assert.Equal(0, Count(ItemType.Wood));
    }

    /// <summary>
    /// Without Play. LoadMenu saves the magazine of weapons[6] under w7, one above its index, and
    /// the money under money; it restores timeScale to 1 and the game scene is gone, so Scene is no
    /// longer found.
    /// </summary>
    [Fact]
    public void LoadMenuKeepsMagazinesAndMoney()
    {
        gc.playerWeapons.weapons[6].bulletsMag = 12;
        gc.playerController.money = 300;
        gc.LoadMenu();
        Assert.Equal(12, PlayerPrefs.GetInt("w7"));
        Assert.Equal(300, PlayerPrefs.GetInt("money"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("Scene"));
    }
}
