/*
 * Checks the shop, the rewarded video, the soundtrack and several small scene components through
 * their public members. Money lives in gc.scores, and sc1 and sc2 are both expected to mirror it
 * in their Text. Most tests call Play first; the last two act on the scene as built, with the
 * intro still up.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// The pack is labelled x5. From 150 scores one purchase gives five Wood and leaves 50, so it
    /// costs 100; a second purchase with 50 left is refused and changes neither the Wood nor the
    /// scores.
    /// </summary>
    [Fact]
    public void BuyingTakesTheCostOnlyWhenScoresAreEnough()
    {
        Play();
        gc.SHOP.SetActive(true);
        BuyRes buy = gc.SHOP.GetComponentInChildren<BuyRes>();
        Assert.Equal("x5", buy.txtCount.text);
        gc.scores = 150;
        buy.BuyR();
        Assert.Equal(5, Count(ItemType.Wood));
        Assert.Equal(50, gc.scores);
        Assert.Equal("50", gc.sc1.GetComponent<Text>().text);
        Assert.Equal("50", gc.sc2.GetComponent<Text>().text);
        buy.BuyR();
        Assert.Equal(5, Count(ItemType.Wood));
        Assert.Equal(50, gc.scores);
    }

    /// <summary>
    /// CloseShop hides the shop and writes the scores and each item count to PlayerPrefs, counts
    /// under "item" plus the ItemType's value. The first close also opens the tutorial and sets
    /// shopOpened; on the second, with the tutorial hidden, it stays hidden and GAME stays
    /// inactive.
    /// </summary>
    [Fact]
    public void ClosingTheShopSavesItAndTheFirstTimeOpensTheTutorial()
    {
        Play();
        gc.SHOP.SetActive(true);
        gc.scores = 150;
        gc.SHOP.GetComponentInChildren<BuyRes>().BuyR();
        gc.CloseShop();
        Assert.False(gc.SHOP.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("scores"));
        Assert.Equal(5, PlayerPrefs.GetInt("item" + (int)ItemType.Wood));
        Assert.True(gc.tutor.activeSelf);
        Assert.True(gc.shopOpened);

        gc.tutor.SetActive(false);
        gc.CloseShop();
        Assert.False(gc.tutor.activeSelf);
        Assert.False(gc.GAME.activeSelf);
    }

    /// <summary>
    /// An interstitial is already available after start. ShowRewardedVideo shows Loading... and
    /// within 1.6 s (80 frames) the reward of 500 arrives, the label and loading flag are restored
    /// and no GBNHZshowReward remains. The pause set before the video holds: timeScale is still 0.
    /// </summary>
    [Fact]
    public void ARewardedVideoGivesScoresAndKeepsThePause()
    {
        Play();
        Assert.True(Heyzap.HZInterstitialAd.IsAvailable());
        GBNHZbtnReward button = GameObject.Find("btnGBNHZReward").GetComponent<GBNHZbtnReward>();
        gc.SetPause(true);
        button.ShowRewardedVideo();
        Assert.Equal("Loading...", button.text.text);
        Seconds(1.6f);
        Assert.Equal(500, gc.scores);
        Assert.Equal("500", gc.sc1.GetComponent<Text>().text);
        Assert.Equal("Earn 500 gold", button.text.text);
        Assert.False(button.loading);
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Object.FindObjectOfType<GBNHZshowReward>());

        // The player closes the next video before it ends: the SDK reports no completed view
        button.ShowRewardedVideo();
        Host.Step();
        // HZIncentivizedAd.Show reports a completed view on its own, so to model a video closed
        // early the private static listener is read by reflection and called with show and hide
        // only; renaming that field makes GetField return null and this line throw. Without the
        // completed-view event the scores stay at 500 and the pause holds.
        var listener = (Heyzap.HZIncentivizedAd.AdDisplayListener)typeof(Heyzap.HZIncentivizedAd)
            .GetField("listener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        listener("show", "default");
        listener("hide", "default");
        Assert.Equal(500, gc.scores);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// No clip plays at start; within 5 s (250 frames) one from soundtrackClips is playing, and it
    /// is not looped.
    /// </summary>
    [Fact]
    public void TheSoundtrackPlaysARandomClipWheneverNoneIsPlaying()
    {
        Play();
        SoundTrack soundTrack = Object.FindObjectOfType<SoundTrack>();
        Assert.False(soundTrack.audioSource.isPlaying);
        Seconds(5f);
        Assert.True(soundTrack.audioSource.isPlaying);
        Assert.Contains(soundTrack.audioSource.clip, soundTrack.soundtrackClips);
        Assert.False(soundTrack.audioSource.loop);
    }

    /// <summary>
    /// After StartFade and one frame the fader's alpha is 0.96 to three places; if it starts
    /// opaque, that is 0.04 in one 0.02 s frame. btn1 and btn2 stay hidden until menu[0] is active
    /// and show within a second. The buoy leaves y 0 but stays within 0.2 of it, and after ten more
    /// seconds the fish is destroyed, checked with == null as Unity reports destroyed objects.
    /// </summary>
    [Fact]
    public void SmallScenePiecesDoWhatTheirCodeSays()
    {
        Play();
        Faderr fader = Object.FindObjectOfType<Faderr>();
        fader.StartFade();
        Host.Step();
        Assert.Equal(0.96f, fader.GetComponent<Image>().color.a, 3);

        GameObject fish = GameObject.Find("Fish");
        ShowHide showHide = Object.FindObjectOfType<ShowHide>();
        ShowHideUrls showHideUrls = Object.FindObjectOfType<ShowHideUrls>();
        GameObject buoy = GameObject.Find("Buoy");
        Assert.False(showHide.btn1.activeSelf);
        Assert.False(showHideUrls.btn2.activeSelf);
        showHide.menu[0].SetActive(true);
        Seconds(1f);
        Assert.True(showHide.btn1.activeSelf);
        Assert.True(showHideUrls.btn2.activeSelf);
        Assert.NotEqual(0f, buoy.transform.position.y);
        Assert.InRange(buoy.transform.position.y, -0.2f, 0.2f);
        Seconds(9f);
        Assert.True(fish == null);
    }

    /// <summary>
    /// TurnEverythingOn(false) clears Player.isActive, the fireturrel and helicmove flags and the
    /// first Animal's isAlive; true sets Player back along with rotateTurrel and helicfire. Each of
    /// the four arcade flags is checked in one direction only.
    /// </summary>
    [Fact]
    public void TurnEverythingOnPausesAndResumesBotsAnimalsAndArcadePieces()
    {
        Play();
        gc.TurnEverythingOn(false);
        Assert.False(player.GetComponent<Player>().isActive);
        Assert.False(Object.FindObjectOfType<fireturrel>().isActive);
        Assert.False(Object.FindObjectOfType<helicmove>().isActive);
        Assert.False(GameObject.FindGameObjectsWithTag("Animal")[0].GetComponent<AnimalBotController>().isAlive);
        gc.TurnEverythingOn(true);
        Assert.True(player.GetComponent<Player>().isActive);
        Assert.True(Object.FindObjectOfType<rotateTurrel>().isActive);
        Assert.True(Object.FindObjectOfType<helicfire>().isActive);
    }

    /// <summary>
    /// Runs without Play. Setting doIt makes the next frame put two PineTree objects in place under
    /// the component and clear doIt, so the swap happens once.
    /// </summary>
    [Fact]
    public void TreesAreReplacedByThePrefab()
    {
        ChangeObjectToPrefab change = Object.FindObjectOfType<ChangeObjectToPrefab>();
        change.doIt = true;
        Host.Step();
        Assert.Equal(new[] { "PineTree", "PineTree" }, change.GetComponentsInChildren<Tree>().Select(t => t.name));
        Assert.False(change.doIt);
    }

    /// <summary>
    /// Also without Play. OnBeginDrag moves the item under floatingParent and turns off
    /// blocksRaycasts on its CanvasGroup, which in Unity lets the pointer reach the slot below;
    /// OnDrag puts it at the pointer, (3, 4, 0). The drop reaches the empty slot before OnEndDrag,
    /// as Unity orders them, and the slot ends holding the item as its child.
    /// </summary>
    [Fact]
    public void AnOldSlotItemIsDraggedIntoAnEmptySlot()
    {
        InventoryDragHandler item = Object.FindObjectOfType<InventoryDragHandler>();
        InventorySlot empty = GameObject.Find("Slot1").GetComponent<InventorySlot>();
        var pointer = new PointerEventData { position = new Vector2(3f, 4f) };
        item.OnBeginDrag(pointer);
        Assert.Equal("floatingParent", item.transform.parent.name);
        Assert.False(item.GetComponent<CanvasGroup>().blocksRaycasts);
        item.OnDrag(pointer);
        Assert.Equal(new Vector3(3f, 4f, 0f), item.transform.position);
        empty.OnDrop(pointer);
        item.OnEndDrag(pointer);
        Assert.Same(empty.gameObject, empty.item.transform.parent.gameObject);
        Assert.Same(item.gameObject, empty.item);
    }
}
