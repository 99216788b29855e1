using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    private static Transform Card(string id) => Find("Cards").transform.Cast<Transform>().First(c => c.GetComponent<AchievementCard>().GetAchievement().ID == id);

    private static void Claim(string id)
    {
        Card(id).Find("Reward").GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    [Fact]
    public void ClaimingARewardAddsItsLollysAdvancesTheEndAndRebuildsTheCards()
    {
        Transform claimed = Card("131");
        Claim("131");

        Assert.Equal("10", Find<TextMeshProUGUI>("Lollys").text);
        Assert.True(Achievement("131").HasBeenClaimed);
        Assert.All(new[] { "135", "136", "137", "138", "139" }, id => Assert.Equal(1, Achievement(id).CurrentProgress));
        Assert.True(claimed == null);
        Assert.Null(Card("131").Find("Reward"));
        Assert.False(Find("EndPanel").activeSelf);

        Claim("132");
        AchievementManager.Instance.AddProgress("139", 1);
        Claim("139");
        Assert.True(Find("EndPanel").activeSelf);
    }

    [Fact]
    public void ProgressIsCountedUnlockedOnceAndKeptAcrossANewStart()
    {
        int unlocked = 0;
        System.Action<Achievements> count = a => unlocked++;
        AchievementManager.OnAchievementUnlocked += count;
        for (int i = 0; i < 4; i++)
        {
            AchievementManager.Instance.AddProgress("130", 1);
        }
        AchievementManager.Instance.AddProgress("999", 1);
        AchievementManager.OnAchievementUnlocked -= count;
        Assert.Equal(1, unlocked);
        Assert.True(Card("130").Find("Reward").GetComponent<Button>().interactable);

        Achievement("130").CurrentProgress = 0;
        Engine.Reset();
        SceneManager.LoadScene("MainMenu");
        Assert.Equal(4, Achievement("130").CurrentProgress);
    }

    [Fact]
    public void IntroStartGameHidesTheButtonsAndLoadGameOpensTheGame()
    {
        AnimIntro.Instance.StartGame();
        Assert.Contains("StartGame", AnimIntro.Instance.anim.triggers);
        Assert.False(Find("Play").activeSelf);

        AnimIntro.Instance.LoadGame();
        Assert.True(Player.Instance != null && AnimIntro.Instance == null && AchievementManager.Instance != null);
    }

    [Fact]
    public void VolumeSliderSavesAndSetsItsRTPC()
    {
        Assert.Equal(100f, AkSoundEngine.RTPCValues["Music"]);
        Find<Slider>("Slider").value = 40f;
        Engine.Frame();
        Assert.Equal(40f, AkSoundEngine.RTPCValues["Music"]);
        Assert.Equal(40f, AudioManager.Instance.LoadRTPCValue("Music"));
    }

    [Fact]
    public void BackgroundScrollsAndSnapsBackPastTheResetDistance()
    {
        RectTransform background = Find<RectTransform>("Background");
        Wait(1f);
        Assert.InRange(background.anchoredPosition.x, 900f, 1100f);
        Wait(1.2f);
        Assert.InRange(background.anchoredPosition.x, 0f, 100f);
    }

    [Fact]
    public void TutorialStopsAtBothEnds()
    {
        TutoPanelManager tuto = Find<TutoPanelManager>("Tuto");
        string Shown() => string.Concat(Enumerable.Range(0, 3).Select(i => Find("Panel" + i).activeSelf ? "1" : "0"));
        tuto.PreviousPanel();
        Assert.Equal("100", Shown());
        tuto.NextPanel();
        tuto.NextPanel();
        tuto.NextPanel();
        Assert.Equal("001", Shown());
        tuto.PreviousPanel();
        Assert.Equal("010", Shown());
    }

    [Fact]
    public void WardrobeButtonTogglesTheMenu()
    {
        Find<WadrobeBtnManagement>("WardrobeBtn").HandleMenuBtn();
        Assert.False(Find("Wardrobe").activeSelf);
        Find<WadrobeBtnManagement>("WardrobeBtn").HandleMenuBtn();
        Assert.True(Find("Wardrobe").activeSelf);
    }

    [Fact]
    public void SkinsUnlockByClaimsAndTheChosenOneShowsInTheGame()
    {
        bool[] Choosable() => Enumerable.Range(0, 4).Select(i => Find<Button>("Skin" + i).interactable).ToArray();
        Assert.Equal(new[] { true, false, false, false }, Choosable());
        Claim("132");
        Assert.Equal(new[] { true, false, true, false }, Choosable());
        Assert.Contains("UnlockSkin", Find<Animator>("Skins").triggers);

        Find<Button>("Skin2").onClick.Invoke();
        StartGame();
        Assert.Equal(new[] { 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f }, Enumerable.Range(0, 8).Select(i => Player.Instance.animator.layerWeights[i]));
    }

    [Fact]
    public void FoodGalleryShowsTheUnicornOnlyOnceItsAchievementIsClaimed()
    {
        string Vignettes() => string.Join(",", Find("Vignettes").transform.Cast<Transform>().Select(v => v.GetComponent<Image>().sprite.name));
        Assert.Equal("Burger,Lettuce", Vignettes());
        AchievementManager.Instance.AddProgress("133", 3);
        Claim("133");
        Assert.Equal("Burger,Lettuce,Unicorne", Vignettes());

        FoodInfosManager.Instance.RemoveUnicornFoodData();
        Engine.Frame();
        Assert.Equal("Burger,Lettuce", Vignettes());
    }

    [Fact]
    public void PodiumShowsTheLayersThatTheBestScoreReaches()
    {
        PlayerPrefs.SetFloat(Likes_Manager.BestScoreKey, 150f);
        Podium_MainMenu_UI.Instance.SetInfos();
        Assert.Equal("150", Find<TextMeshProUGUI>("BestScore").text);
        Assert.Equal(new[] { true, true, false }, new[] { 0, 100, 200 }.Select(l => Find("Layer" + l).activeSelf));
    }

    [Fact]
    public void ResetAllClearsEverything()
    {
        Claim("131");
        LollysManager.Instance.AddLollys(30);
        Find<Button>("BuyMagicPowder").onClick.Invoke();
        Find<Button>("Skin1").onClick.Invoke();
        PlayerPrefs.SetFloat(Likes_Manager.BestScoreKey, 150f);

        Find<TEST>("TEST").ResetAll();

        Assert.Equal("0", Find<TextMeshProUGUI>("Lollys").text);
        Assert.All(AchievementManager.Instance.achievements, a => Assert.True(a.CurrentProgress == 0 && !a.HasBeenClaimed));
        Assert.Equal(0, items[0].Quantity + Skin_Manager.Instance.CurrentSkin);
        Assert.False(Find<Button>("Skin1").interactable || Find("Layer100").activeSelf);
    }

    [Fact]
    public void TremblingStaysNearItsStartAndMoves()
    {
        Transform trembling = Find("Trembling").transform;
        Wait(0.5f);
        Vector3 first = trembling.position;
        Wait(0.5f);
        Assert.NotEqual(first.x, trembling.position.x);
        Assert.All(new[] { first.x, first.y, first.z }, offset => Assert.InRange(offset, -0.1f, 0.1f));
    }
}
