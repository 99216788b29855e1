/*
 * Plays the game scene through SceneTest's helpers and checks what jumping, eating, hazards, item
 * keys and the shield do to the player, the likes counter and achievement progress. Each test
 * starts after the constructor has loaded the game and switched the food spawner off. Eat, Touch
 * and Key each run at least one Engine.Frame, so the scene's scripts react before the asserts read
 * their state.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    public GameTests()
    {
        // FoodSpawner is deactivated right after the game loads, so the food in play is what Eat
        // places.
        StartGame();
        Find("FoodSpawner").SetActive(false);
    }

    /// <summary>
    /// Puts the hazard on the player for one frame, then moves it 50 units away for another, so a
    /// later call meets it anew; the shield test touches several hazards in a row this way.
    /// </summary>
    private static void Touch(string hazard)
    {
        Find(hazard).transform.position = Player.Instance.transform.position;
        Engine.Frame();
        Find(hazard).transform.position = new Vector3(50f, 0f, 0f);
        Engine.Frame();
    }

    [Fact]
    public void JumpFliesUpAndCounts()
    {
        Key("Jump");
        // One Jump press must lift the player above y = 0 and raise achievement "130" to 1.
        Assert.True(Player.Instance.transform.position.y > 0f && Achievement("130").CurrentProgress == 1);
        Assert.Contains("Fly", Player.Instance.animator.triggers);
    }

    [Fact]
    public void FoodMakesThePlayerHeavierFatterAndLikedAndCountsItsGroup()
    {
        // One burger takes mass and body width from 1 to 1.1 and raises achievement "07" by one.
        Eat("Burger");
        Assert.True(Find("Burger(Clone)") == null && Achievement("07").CurrentProgress == 1);
        Assert.Equal(new[] { 1.1f, 1.1f }, new[] { Player.Instance.rb.mass, Player.Instance.playerBody.localScale.x });

        // The body is now 1.1 times as wide, so gains count 1.1 times: 10 + 22 - 20.
        Eat("Like");
        Assert.Equal(-9f, Find("Needle").transform.localEulerAngles.z, 3);
        Eat("Dislike");
        Assert.Equal("12", Text("Likes"));
        Assert.Equal(new[] { 1, 1 }, new[] { Achievement("80").CurrentProgress, Achievement("86").CurrentProgress });
        Assert.Contains("Play", Find<Animator>("GameLikesAnim").triggers);
        Assert.Equal(32f, PlayerPrefs.GetFloat(Likes_Manager.BestScoreKey));
    }

    [Fact]
    public void HazardsCostLikesUnlessTheShieldIsUp()
    {
        // Border, Spark and Ocean together must bring the likes to -105 and count achievement
        // "111" once.
        Touch("Border");
        Eat("Spark");
        Touch("Ocean");
        Assert.True(Text("Likes") == "-105" && Achievement("111").CurrentProgress == 1);
        Assert.Equal(new[] { "Electrified", "Soaked" }, Player.Instance.animator.triggers);

        // Triggers are cleared first, so Assert.Empty sees only what the shielded contacts set.
        Player.Instance.animator.triggers.Clear();
        Player.Instance.UsingBenediction();
        Touch("Border");
        Touch("Sky");
        Touch("Ocean");
        Eat("Spark");
        Assert.Equal("-105", Text("Likes"));
        Assert.Empty(Player.Instance.animator.triggers);
    }

    [Theory]
    [InlineData("Pizza", 3, "113")]
    [InlineData("Tourista", 6, "112")]
    [InlineData("Soda", 7, "115")]
    [InlineData("Tea", 32, "114")]
    public void EatingPastALimitKills(string food, int count, string death)
    {
        // Each row eats one food count times; the player is then destroyed, which the stub's ==
        // reports as null, and an explosion copy must exist.
        Eat(food, count);
        Assert.True(Player.Instance == null && Achievement(death).CurrentProgress == 1 && Find("Explosion(Clone)") != null);
        Assert.True(Active("Replay") && !Active("LikesDisplay"));

        // Menu must lead back to the main menu, where the Cards object exists again.
        Click("Menu");
        Assert.True(Find("Cards") != null);
    }

    [Fact]
    public void TooHeavyAndTooFatAtOnceDiesOnce()
    {
        Eat("Pizza");
        Eat("Soda", 4);
        // After one pizza and four sodas, the theory's checks run on a second pizza, which must
        // kill and count death "113" only once.
        EatingPastALimitKills("Pizza", 1, "113");
    }

    [Fact]
    public void NumberKeysUseTheThreeItemSlots()
    {
        // Every item gets one unit, and the pizza moves mass and scale away from 1, so the asserts
        // show them restored.
        Scenes.Items.ForEach(item => item.AddItem(1));
        Eat("Pizza");
        Key("Alpha1");
        // The second Alpha1 press finds that slot used up; Assert.All later shows no quantity
        // drops below 0.
        Key("Alpha1");
        Key("Alpha2");
        Key("Alpha3");
        Assert.Equal(new[] { 1f, 1f }, new[] { Player.Instance.rb.mass, Player.Instance.playerBody.localScale.x });
        Assert.Equal(0f, Find("Needle").transform.localEulerAngles.z);
        Assert.True(Active("MagicPowder", "MagicPotionPop") && Player.Instance.isBenedictionActive);
        Assert.All(Scenes.Items, item => Assert.Equal(0, item.Quantity));
        // MagicPotionPop must be gone within half a second.
        Wait(0.5f);
        Assert.False(Active("MagicPotionPop"));
    }

    [Fact]
    public void ShieldEndsFiveSecondsAfterItsLastUse()
    {
        // The shield is used at 0 s and at 3 s; it is still on at 6 s and off by 8.1 s, so the
        // five seconds run from the second use (3 + 5 = 8), not the first.
        Player.Instance.UsingBenediction();
        Wait(3f);
        Player.Instance.UsingBenediction();
        Wait(3f);
        Assert.True(Active("Shield"));
        Wait(2.1f);
        Assert.False(Active("Shield") || Player.Instance.isBenedictionActive);
    }

    [Fact]
    public void KeyFourTogglesTheRetirementPanel()
    {
        // The same key opens the panel and then closes it.
        Key("Alpha4");
        Assert.True(Active("Retirement"));
        Key("Alpha4");
        Assert.False(Active("Retirement"));
    }
}
