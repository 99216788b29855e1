using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    public GameTests()
    {
        StartGame();
    }

    private static string Likes => Find<TextMeshProUGUI>("Likes").text;

    private static void Touch(string hazard)
    {
        Find(hazard).transform.position = Player.Instance.transform.position;
        Engine.Frame();
        Find(hazard).transform.position = new Vector3(50f, 0f, 0f);
        Engine.Frame();
    }

    // A copy of a food prefab on the player, as the spawner would put it in its way.
    private static GameObject Eat(string tag, float weight = 1f, float fat = 1f, float likes = 0f)
    {
        GameObject prefab = new GameObject(tag) { tag = tag };
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        prefab.AddComponent<Food>().Set("foodData", ScriptableObject.CreateInstance<FoodData>().Set("weightScaler", weight).Set("fatScaler", fat).Set("likes", likes));
        GameObject food = Object.Instantiate(Engine.Prefab(prefab), Player.Instance.transform.position, Quaternion.identity);
        Engine.Frame();
        return food;
    }

    private static void Key(string key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    [Fact]
    public void JumpFliesUpAndCounts()
    {
        Key("Jump");
        Assert.True(Player.Instance.transform.position.y > 0f);
        Assert.Contains("Fly", Player.Instance.animator.triggers);
        Assert.Equal(1, Achievement("130").CurrentProgress);
    }

    [Fact]
    public void FoodMakesThePlayerHeavierFatterAndLikedAndCountsItsGroup()
    {
        GameObject burger = Eat("Burger", 1.5f, 2f, 10f);
        Assert.True(burger == null);
        Assert.Equal(new[] { 1.5f, 2f }, new[] { Player.Instance.rb.mass, Player.Instance.playerBody.localScale.x });
        Assert.Equal(1, Achievement("07").CurrentProgress);

        // The body is now twice as wide, so gains count double.
        Eat("Like", likes: 10f);
        Assert.Equal("30", Likes);
        Assert.Equal(-45f, Find("Needle").transform.localEulerAngles.z, 3);
        Eat("Dislike", likes: -5f);
        Assert.Equal("25", Likes);
        Assert.Equal(new[] { 1, 1 }, new[] { Achievement("80").CurrentProgress, Achievement("86").CurrentProgress });
        Assert.Contains("Play", Find<Animator>("GameLikesAnim").triggers);
        Assert.Equal(30f, PlayerPrefs.GetFloat(Likes_Manager.BestScoreKey));
    }

    [Fact]
    public void HazardsCostLikesUnlessTheShieldIsUp()
    {
        Touch("Border");
        Eat("Spark");
        Touch("Ocean");
        Assert.Equal("-105", Likes);
        Assert.Equal(1, Achievement("111").CurrentProgress);
        Assert.Equal(new[] { "Electrified", "Soaked" }, Player.Instance.animator.triggers);

        Player.Instance.animator.triggers.Clear();
        Player.Instance.UsingBenediction();
        Touch("Border");
        Touch("Sky");
        Touch("Ocean");
        Eat("Spark");
        Assert.Equal("-105", Likes);
        Assert.Empty(Player.Instance.animator.triggers);
    }

    [Theory]
    [InlineData(2f, 1f, "113")]
    [InlineData(0.1f, 1f, "112")]
    [InlineData(1f, 3f, "115")]
    [InlineData(1f, 0.1f, "114")]
    public void EatingPastALimitKills(float weight, float fat, string death)
    {
        Eat("Burger", weight, fat);
        Assert.True(Player.Instance == null);
        Assert.Equal(fat, Find("Explosion(Clone)").transform.localScale.x);
        Assert.True(Find("Replay").activeSelf && !Find("LikesDisplay").activeSelf);
        Assert.Equal(1, Achievement(death).CurrentProgress);

        GameManager.Instance.LoadScene("MainMenu");
        Assert.True(Find("Cards") != null);
    }

    [Fact]
    public void KeysUseTheItemsThatTheShopSold()
    {
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Find<Button>("BuyMagicPowder").onClick.Invoke();
        Assert.Equal(0, items[0].Quantity);
        LollysManager.Instance.AddLollys(110);
        items.ForEach(item => Find<Button>("Buy" + item.ID).onClick.Invoke());
        Assert.Equal("0", Find<TextMeshProUGUI>("Lollys").text);
        StartGame();
        Eat("Burger", 1.5f, 2f);

        Key("Alpha1");
        Key("Alpha1");
        Key("Alpha2");
        Key("Alpha3");
        Assert.Equal(new[] { 1f, 1f }, new[] { Player.Instance.rb.mass, Player.Instance.playerBody.localScale.x });
        Assert.Equal(0f, Find("Needle").transform.localEulerAngles.z);
        Assert.True(Find("MagicPowder").activeSelf && Find("MagicPotionPop").activeSelf && Player.Instance.isBenedictionActive);
        Assert.All(items, item => Assert.Equal(0, item.Quantity));
        Wait(0.5f);
        Assert.False(Find("MagicPotionPop").activeSelf);
    }

    [Fact]
    public void ShieldEndsFiveSecondsAfterItsLastUse()
    {
        Player.Instance.UsingBenediction();
        Wait(3f);
        Player.Instance.UsingBenediction();
        Wait(3f);
        Assert.True(Find("Shield").activeSelf);
        Wait(2.1f);
        Assert.False(Find("Shield").activeSelf || Player.Instance.isBenedictionActive);
    }

    [Fact]
    public void KeyFourTogglesTheRetirementPanel()
    {
        Key("Alpha4");
        Assert.True(Find("Retirement").activeSelf);
        Key("Alpha4");
        Assert.False(Find("Retirement").activeSelf);
    }
}
