using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The two scenes as the tests need them, standing in for the scene files; each test starts anew
// in the menu.
public abstract class SceneTest
{
    protected readonly List<Items> items = new[] { ("MagicPowder", 30), ("MagicPotion", 30), ("Benediction", 50) }
        .Select(i => ScriptableObject.CreateInstance<Items>().Set("ID", i.Item1).Set("Price", i.Item2)).ToList();
    protected readonly List<FoodData> foods = new[] { "Burger", "Lettuce" }.Select(Food).ToList();
    protected readonly FoodData unicorn = Food("Unicorne");
    private readonly List<Achievements> achievements = new[] { "00", "07", "80", "86", "111", "112", "113", "114", "115", "130", "131", "132", "133", "135", "136", "137", "138", "139" }
        .Select(id => ScriptableObject.CreateInstance<Achievements>().Set("ID", id).Set("ProgressToUnlock", id == "131" || id == "132" ? 0 : 3).Set("lollysRewards", 10)).ToList();

    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        SceneManager.Builders["MainMenu"] = MainMenu;
        SceneManager.Builders["Game"] = Game;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    protected static Achievements Achievement(string id) => AchievementManager.Instance.achievements.Find(a => a.ID == id);
    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    protected static T Find<T>(string name) => Find(name).GetComponent<T>();

    protected static void Wait(float seconds)
    {
        for (float t = 0f; t < seconds; t += Engine.FrameTime)
        {
            Engine.Frame();
        }
    }

    protected static void StartGame()
    {
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    private static FoodData Food(string name) => ScriptableObject.CreateInstance<FoodData>().Set("foodName", name).Set("Sprite", new Sprite { name = name });

    private static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Child(name, parent, active).AddComponent<T>();

    private static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    private void MainMenu()
    {
        Add<AchievementManager>("AchievementManager").achievements = achievements;
        Add<AudioManager>("AudioManager");
        Add<ItemsManager>("ItemsManager").items = items;
        Add<Skin_Manager>("Skin_Manager");
        Add<MainMenuManager>("MainMenuManager").Set("buttons", new[] { Child("Play", null) }).endPanel = Child("EndPanel", null, false);

        AchievementCard card = Add<AchievementCard>("Card");
        Button reward = Add<Button>("Reward", card.gameObject);
        reward.interactable = false;
        reward.onClick.AddListener(card.ClaimLollys);
        card.Set("achievementImage", Add<Image>("Image", card.gameObject)).Set("rewardButton", reward);
        foreach (string text in new[] { "title", "description", "progress", "lollysRewards" })
        {
            card.Set(text, Add<TextMeshProUGUI>(text, card.gameObject));
        }
        Engine.Prefab(card.gameObject);
        Add<Achievement_MainMenu_UI>("Achievements").Set("achievementCardPrefab", card).Set("achievementPanelContainer", Child("Cards", null).transform);

        Add<LollysManager>("LollysManager").Set("lollysText", Add<TextMeshProUGUI>("Lollys"));
        Add<Likes_Manager>("Likes_Manager");
        Skin_MainMenu_Ui skins = Add<Skin_MainMenu_Ui>("Skins");
        skins.Set("skinButtons", Enumerable.Range(0, 4).Select(i => Add<Button>("Skin" + i, skins.gameObject)).ToArray()).Set("animator", skins.gameObject.AddComponent<Animator>());
        Image vignette = Add<Image>("Vignette");
        Engine.Prefab(vignette.gameObject);
        Add<FoodInfosManager>("FoodInfos").Set("foodDatas", foods.ToList()).Set("unicornFoodData", unicorn).Set("vignettePrefab", vignette).Set("vignetteContainer", Child("Vignettes", null).transform);
        Add<Podium_MainMenu_UI>("Podium").Set("bestScoreText", Add<TextMeshProUGUI>("BestScore")).Set("bestScoreDisplays", new[] { 0, 100, 200 }
            .Select(likes => new BestScoreDisplay { minLikes = likes, layerObject = Child("Layer" + likes, null) }).ToList());

        AnimIntro intro = Add<AnimIntro>("AnimIntro");
        intro.gameObject.AddComponent<Animator>();
        intro.burgerImg = Child("BurgerImg", intro.gameObject);
        Add<AudioBusController>("Music").Set("slider", Add<Slider>("Slider")).Set("RTPCName", "Music");
        RectTransform background = new GameObject("Background", typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
        background.rect = new Rect { width = 3000f };
        Add<BackgroundScrollUI>("Scroll").Set("background", background).Set("scrollSpeed", 1000f);
        Add<TutoPanelManager>("Tuto").Set("tutoPanels", Enumerable.Range(0, 3).Select(i => Child("Panel" + i, null)).ToArray());
        Add<WadrobeBtnManagement>("WardrobeBtn").Set("menuBtn", Child("Wardrobe", null));
        Add<TEST>("TEST");
        Add<TremblementObjet>("Trembling");
        foreach (Items item in items)
        {
            Add<Button>("Buy" + item.ID).onClick.AddListener(() => ItemsManager.Instance.BuyItem(item));
        }
    }

    private void Game()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        Child("Body", player);
        player.AddComponent<Rigidbody2D>().gravityScale = 0f;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>().layerCount = 8;
        GameObject rainbow = Add<ParticleSystem>("Rainbow", player, false).gameObject;
        player.AddComponent<Player>().Set("shield", Child("Shield", player, false)).Set("MagicPowder", Child("MagicPowder", player, false))
            .Set("MagicPotionPop", Child("MagicPotionPop", player, false)).Set("explosionMortPrefab", Engine.Prefab(new GameObject("Explosion")))
            .Set("rainbowFart", rainbow.GetComponent<ParticleSystem>());
        player.AddComponent<Player_Skin>().Set("animator", player.GetComponent<Animator>()).Set("rainbowFart", rainbow);

        Add<GameManager>("GameManager").Set("replayPannel", Child("Replay", null, false)).Set("retirementPannel", Child("Retirement", null, false));
        Add<Likes_Manager>("Likes_Manager").Set("likesText", Add<TextMeshProUGUI>("Likes"));
        Game_Likes_UI likesUi = Add<Game_Likes_UI>("Game_Likes_UI");
        likesUi.LikesDisplay = Child("LikesDisplay", null);
        likesUi.Ballon = Child("Ballon", null);
        GameLikesAnim likesAnim = Add<GameLikesAnim>("GameLikesAnim");
        likesAnim.Set("animator", likesAnim.gameObject.AddComponent<Animator>());
        Add<ScaleManager>("ScaleManager").Set("needle", Child("Needle", null).transform);
        foreach ((string tag, float y, bool trigger) in new[] { ("Border", 100f, false), ("Sky", 200f, true), ("Ocean", -200f, true) })
        {
            BoxCollider2D hazard = Add<BoxCollider2D>(tag);
            hazard.gameObject.tag = tag;
            hazard.isTrigger = trigger;
            hazard.transform.position = new Vector3(0f, y, 0f);
        }
    }
}
