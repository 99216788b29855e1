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

    private static bool Active(params string[] names) => names.All(name => Find(name).activeSelf);

    [Fact]
    public void ClaimingARewardAddsItsLollysAdvancesTheEndAndRebuildsTheCards()
    {
        Transform claimed = Card("131");
        Claim("131");
        Assert.Equal("10", Find<TextMeshProUGUI>("Lollys").text);
        Assert.True(Achievement("131").HasBeenClaimed && Achievement("135").CurrentProgress == 1 && Achievement("139").CurrentProgress == 1);
        Assert.True(claimed == null && Card("131").Find("Reward") == null && !Active("EndPanel"));

        Claim("132");
        AchievementManager.Instance.AddProgress("139", 1);
        Claim("139");
        Assert.True(Active("EndPanel"));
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
        Assert.False(Active("Play"));
        AnimIntro.Instance.LoadGame();
        Assert.True(Player.Instance != null && AnimIntro.Instance == null);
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
        Wait(1f);
        Assert.InRange(Find<RectTransform>("Background").anchoredPosition.x, 900f, 1100f);
        Wait(1.2f);
        Assert.InRange(Find<RectTransform>("Background").anchoredPosition.x, 0f, 100f);
    }

    [Fact]
    public void TutorialStopsAtBothEnds()
    {
        TutoPanelManager tuto = Find<TutoPanelManager>("Tuto");
        tuto.PreviousPanel();
        Assert.True(Active("Panel0"));
        tuto.NextPanel();
        tuto.NextPanel();
        tuto.NextPanel();
        Assert.True(Active("Panel2") && !Active("Panel1"));
    }

    [Fact]
    public void WardrobeButtonTogglesTheMenu()
    {
        Find<WadrobeBtnManagement>("WardrobeBtn").HandleMenuBtn();
        Assert.False(Active("Wardrobe"));
        Find<WadrobeBtnManagement>("WardrobeBtn").HandleMenuBtn();
        Assert.True(Active("Wardrobe"));
    }

    [Fact]
    public void SkinsUnlockByClaimsAndTheChosenOneShowsInTheGame()
    {
        Claim("132");
        Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(i => Find<Button>("Skin" + i).interactable));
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
        Assert.True(Active("Layer0", "Layer100") && !Active("Layer200"));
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
        Assert.True(Achievement("135").CurrentProgress == 0 && !Achievement("131").HasBeenClaimed);
        Assert.Equal(0, items[0].Quantity + Skin_Manager.Instance.CurrentSkin);
        Assert.False(Find<Button>("Skin1").interactable || Active("Layer100"));
    }

    [Fact]
    public void TremblingStaysNearItsStartAndMoves()
    {
        Wait(0.5f);
        Vector3 first = Find("Trembling").transform.position;
        Wait(0.5f);
        Assert.NotEqual(first.x, Find("Trembling").transform.position.x);
        Assert.All(new[] { first.x, first.y, first.z }, offset => Assert.InRange(offset, -0.1f, 0.1f));
    }
}
