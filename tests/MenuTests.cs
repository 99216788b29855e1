/*
 * Drives the main menu that SceneTest opens: achievement cards and their reward buttons, the lolly
 * shop, skins, the tutorial panels, the food gallery, the volume slider and the scrolling
 * background. Card finds a card under Cards by its achievement ID, and Claim presses that card's
 * Reward button, then runs a frame so the rebuilt cards can be read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// First throws when no card carries the ID, so a missing card fails the test at once.
    /// </summary>
    private static Transform Card(string id) => Find("Cards").transform.Cast<Transform>().First(c => c.GetComponent<AchievementCard>().GetAchievement().ID == id);

    private static void Claim(string id)
    {
        // The listener is invoked directly, whatever the button's interactable flag says.
        Card(id).Find("Reward").GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    [Fact]
    public void ClaimingARewardAddsItsLollysAdvancesTheEndAndRebuildsTheCards()
    {
        // The card is kept so the assert can see it destroyed by the rebuild, where the stub's ==
        // gives null, while a new card for 131 has no Reward button.
        Transform claimed = Card("131");
        Claim("131");
        Assert.Equal("20", Text("Lollys"));
        Assert.True(claimed == null && Card("131").Find("Reward") == null && Achievement("139").CurrentProgress == 1 && !Active("EndPanel"));

        Claim("132");
        AchievementManager.Instance.AddProgress("139", 70);
        // EndPanel must open only once 139 itself is claimed, not when claiming 131 raises its
        // progress.
        Claim("139");
        Assert.True(Active("EndPanel"));
    }

    [Fact]
    public void ProgressIsCountedUnlockedOnceAndKeptAcrossANewStart()
    {
        int unlocked = 0;
        // Counts unlock events; the handler is removed again because the event is static and would
        // outlive this test.
        System.Action<Achievements> count = a => unlocked++;
        AchievementManager.OnAchievementUnlocked += count;
        AchievementManager.Instance.AddProgress("130", 100);
        AchievementManager.Instance.AddProgress("130", 1);
        // An unknown ID must pass without an exception.
        AchievementManager.Instance.AddProgress("999", 1);
        AchievementManager.OnAchievementUnlocked -= count;
        Assert.True(unlocked == 1 && Card("130").Find("Reward").GetComponent<Button>().interactable);

        // The in-memory value is zeroed and the menu reloaded without PlayerPrefs.DeleteAll; 100 +
        // 1 = 101 must come back on load instead of the zero.
        Achievement("130").CurrentProgress = 0;
        Engine.Reset();
        SceneManager.LoadScene("MainMenu");
        Assert.Equal(101, Achievement("130").CurrentProgress);
    }

    [Fact]
    public void PlayHidesTheButtonsAndTheIntroOpensTheGame()
    {
        Click("Play");
        Assert.True(AnimIntro.Instance.anim.triggers.Contains("StartGame") && !Active("Play"));
        // LoadGame is called by hand, because the stub Animator only records triggers and plays
        // nothing.
        AnimIntro.Instance.LoadGame();
        Assert.True(Player.Instance != null && AnimIntro.Instance == null);
    }

    [Fact]
    public void VolumeSliderSavesAndSetsItsRTPC()
    {
        Assert.Equal(100f, AkSoundEngine.RTPCValues["Music"]);
        // The stub Slider raises no change event, so a frame runs before the RTPC and the stored
        // value are read.
        Find<Slider>("Slider").value = 40f;
        Engine.Frame();
        Assert.Equal(new[] { 40f, 40f }, new[] { AkSoundEngine.RTPCValues["Music"], AudioManager.Instance.LoadRTPCValue("Music") });
    }

    [Fact]
    public void BackgroundScrollsAndSnapsBackPastTheResetDistanceAndTheTitleTrembles()
    {
        // Inspector.Set writes the serialized field. At 1000 per second, 2.2 s is about 2200
        // units, so an x between 0 and 200 shows that the background wrapped back.
        Find<BackgroundScrollUI>("Background").Set("scrollSpeed", 1000f);
        Wait(2.2f);
        Assert.InRange(Find<RectTransform>("Background").anchoredPosition.x, 0f, 200f);
        Vector3 title = Find("Title").transform.position;
        Assert.True(title.x != 0f && title.x <= 0.1f && title.y >= -0.1f);
    }

    [Fact]
    public void TutorialStopsAtBothEndsAndTheWardrobeButtonToggles()
    {
        // Previous on the first panel must not move. Two more Nexts from Panel1 stop at Panel2,
        // and one Wardrobe click leaves WardrobeMenu hidden.
        Click("Previous", "Next");
        Assert.True(Active("Panel1") && !Active("Panel0"));
        Click("Next", "Next", "Wardrobe");
        Assert.True(Active("Panel2") && !Active("Panel1") && !Active("WardrobeMenu"));
    }

    [Fact]
    public void SkinsUnlockByClaimsAndTheChosenOneShowsInTheGame()
    {
        Claim("132");
        // Claiming 132 must leave Skin0 and Skin2 selectable, and Skin1 and Skin3 not.
        Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(i => Find<Button>("Skin" + i).interactable));
        Assert.Contains("UnlockSkin", Find<Animator>("Skins").triggers);

        Click("Skin2");
        StartGame();
        // After Skin2 is chosen, only layers 3 and 7 of the game player's eight animator layers
        // may have weight 1.
        Assert.Equal(new[] { 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f }, Enumerable.Range(0, 8).Select(i => Player.Instance.animator.layerWeights[i]));
    }

    [Fact]
    public void FoodGalleryShowsTheUnicornOnlyOnceItsAchievementIsClaimed()
    {
        // Lists the gallery's sprite names in child order; the checks look only at the end of the
        // list.
        string Vignettes() => string.Join(",", Find("Vignettes").transform.Cast<Transform>().Select(v => v.GetComponent<Image>().sprite.name));
        Assert.EndsWith("Tourista,Spark", Vignettes());
        AchievementManager.Instance.AddProgress("133", 1);
        Claim("133");
        Assert.EndsWith("Spark,Unicorne", Vignettes());

        FoodInfosManager.Instance.RemoveUnicornFoodData();
        // Removing the unicorn data shows in the gallery after one frame.
        Engine.Frame();
        Assert.EndsWith("Tourista,Spark", Vignettes());
    }

    [Fact]
    public void ShopSellsForThePriceOnlyAndResetAllClearsEverythingDownToThePodium()
    {
        // 131 gives 20 lollys and 30 more make 50; of the two powder clicks, only one may add a
        // powder.
        Claim("131");
        LollysManager.Instance.AddLollys(30);
        Click("BuyMagicPowder", "BuyMagicPowder", "Skin1");
        Assert.Equal(1, Scenes.Items[0].Quantity);
        PlayerPrefs.SetFloat(Likes_Manager.BestScoreKey, 150f);

        // ResetAll must clear lollys, progress and claims, items, the current skin and the best
        // score, and the podium must fall back to Podium0.
        Find<TEST>("TEST").ResetAll();

        Assert.Equal("0", Text("Lollys"));
        Assert.True(Achievement("135").CurrentProgress == 0 && !Achievement("131").HasBeenClaimed);
        Assert.Equal(0, Scenes.Items[0].Quantity + Skin_Manager.Instance.CurrentSkin);
        Assert.False(Find<Button>("Skin1").interactable || Active("Podium100") || !Active("Podium0") || Text("BestScore") != "0");
    }
}
