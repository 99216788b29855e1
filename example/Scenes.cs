/*
 * Builds the data assets and both scenes out of code. Register loads achievements, items and foods
 * from semicolon-separated text files, makes a prefab for each food and registers MainMenu and
 * Game as scene builders. The builders wire each manager's fields to freshly made child objects,
 * buttons and shared lists, using the helpers Add, Child, Button, Art and Sounds. Engine.Load runs
 * a builder and wakes the objects only afterwards, so every field set here is in place before any
 * Awake runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The two scenes as their files would hold them, with the data from src/Data/; art is a blank
// Sprite named after what it shows.
public static class Scenes
{
    /// <summary>
    /// These lists are static and reused by every scene load, so the managers of both scenes share
    /// the same asset objects and the progress held in them.
    /// </summary>
    public static List<Achievements> Achievements;
    public static List<Items> Items;
    public static List<FoodData> Foods;

    public static void Register()
    {
        Achievements = Load<Achievements>("Achievements.txt");
        // A single blank sprite, named after the title, serves as both the normal and the bonus
        // art.
        Achievements.ForEach(a => a.Sprite = a.SpriteBonus = new Sprite { name = a.Title });
        Items = Load<Items>("Items.txt");
        // Each item's use sound is named "Use" plus its ID, e.g. "UseMagicPowder".
        Items.ForEach(i => i.PlayItemUse.Name = "Use" + i.ID);
        Foods = Load<FoodData>("Foods.txt");
        foreach (FoodData food in Foods)
        {
            food.Sprite = new Sprite { name = food.foodName };
            // The prefab is tagged with the food's own name and kept out of the scene until
            // FoodSpawner or the spawn command copies it.
            food.foodModel = Engine.Prefab(new GameObject(food.foodName) { tag = food.foodName });
            // A trigger collider means contact with the player sends OnTriggerEnter2D to the
            // food's Food component rather than a collision.
            food.foodModel.AddComponent<BoxCollider2D>().isTrigger = true;
            food.foodModel.AddComponent<Food>().Set("foodData", food);
        }
        // Engine.Load looks up the scene name here and calls its builder.
        SceneManager.Builders["MainMenu"] = MainMenu;
        SceneManager.Builders["Game"] = Game;
    }

    // A header line of field names, then one asset a line, its values split by ';'.
    private static List<T> Load<T>(string file) where T : ScriptableObject, new()
    {
        // Files are read from a Data folder next to the executable. Every line, header included,
        // is split on ';'.
        string[][] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", file)).Select(line => line.Split(';')).ToArray();
        // Header names are matched to public fields of T. A name with no such field gives null,
        // and the first value in that column then throws.
        FieldInfo[] fields = rows[0].Select(typeof(T).GetField).ToArray();
        return rows.Skip(1).Select(row =>
        {
            T asset = ScriptableObject.CreateInstance<T>();
            // Only as many columns as the row holds are set, so a short row leaves its trailing
            // fields at their defaults. Values go through Convert.ChangeType with invariant
            // culture, so "1.5" becomes 1.5f in a float field.
            for (int i = 0; i < row.Length; i++)
            {
                fields[i].SetValue(asset, Convert.ChangeType(row[i], fields[i].FieldType, CultureInfo.InvariantCulture));
            }
            return asset;
        }).ToList();
    }

    // Names each Wwise event and state after its field.
    private static T Sounds<T>(T component)
    {
        // Only fields whose type is in the AK.Wwise namespace are named, such as the Event and
        // State fields of AudioManager. The component is returned so the call can be chained.
        foreach (FieldInfo field in Engine.Fields(typeof(T)).Where(f => f.FieldType.Namespace == "AK.Wwise"))
        {
            field.GetValue(component).Set("Name", field.Name);
        }
        return component;
    }

    private static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Child(name, parent, active).AddComponent<T>();

    private static GameObject Child(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent leaves the object at the root of the scene.
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    private static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    private static GameObject Art(string name, GameObject parent = null, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        // The blank sprite carries the object's name, which Show prints as "sprite Name".
        image.sprite = new Sprite { name = name };
        return image.gameObject;
    }

    private static void MainMenu()
    {
        // The same Achievements list is handed to the manager, so claims made in the menu change
        // the shared assets.
        Add<AchievementManager>("AchievementManager").achievements = Achievements;
        Sounds(Add<AudioManager>("AudioManager"));
        Add<ItemsManager>("ItemsManager").items = Items;
        Add<Skin_Manager>("Skin_Manager");

        AchievementCard card = Add<AchievementCard>("Card");
        // The reward listener points at the prefab card. Engine.Copy passes its copy map to
        // UnityEvent.Copy when the card is instantiated.
        Button reward = Button("Reward", card.gameObject, card.ClaimLollys);
        // Reward starts disabled.
        reward.interactable = false;
        card.Set("achievementImage", Add<Image>("Image", card.gameObject)).Set("rewardButton", reward);
        foreach (string text in new[] { "title", "description", "progress", "lollysRewards" })
        {
            card.Set(text, Add<TextMeshProUGUI>(text, card.gameObject));
        }
        // The card tree leaves the scene here, so only the copies made by Achievement_MainMenu_UI
        // appear under Cards.
        Engine.Prefab(card.gameObject);
        Add<Achievement_MainMenu_UI>("Achievements").Set("achievementCardPrefab", card).Set("achievementPanelContainer", Child("Cards").transform);

        Add<LollysManager>("LollysManager").Set("lollysText", Add<TextMeshProUGUI>("Lollys"));
        Add<Likes_Manager>("Likes_Manager");
        Skin_MainMenu_Ui skins = Add<Skin_MainMenu_Ui>("Skins");
        // Four skin buttons match the four unlock IDs in Skin_MainMenu_Ui, and the Animator sits
        // on the same object.
        skins.Set("skinButtons", Enumerable.Range(0, 4).Select(i => Add<Button>("Skin" + i, skins.gameObject)).ToArray()).Set("animator", skins.gameObject.AddComponent<Animator>());
        // Unicorne is kept out of the base gallery and given separately, so FoodInfosManager can
        // add it once achievement 133 is claimed. A data file without Unicorne passes null.
        Add<FoodInfosManager>("FoodInfos").Set("foodDatas", Foods.Where(f => f.foodName != "Unicorne").ToList()).Set("unicornFoodData", Foods.Find(f => f.foodName == "Unicorne"))
            .Set("vignettePrefab", Engine.Prefab(Child("Vignette")).AddComponent<Image>()).Set("vignetteContainer", Child("Vignettes").transform);
        Podium_MainMenu_UI podium = Add<Podium_MainMenu_UI>("Podium");
        // Each threshold has its own art layer. A best score of 600 turns on the 0, 100 and 500
        // layers and leaves 1000 off.
        podium.Set("bestScoreText", Add<TextMeshProUGUI>("BestScore", podium.gameObject)).Set("bestScoreDisplays", new[] { 0, 100, 500, 1000 }
            .Select(likes => new BestScoreDisplay { minLikes = likes, layerObject = Art("Podium" + likes, podium.gameObject) }).ToList());

        AnimIntro intro = Add<AnimIntro>("AnimIntro");
        intro.gameObject.AddComponent<Animator>();
        intro.burgerImg = Art("Burger", intro.gameObject);
        WadrobeBtnManagement wardrobe = Add<WadrobeBtnManagement>("Wardrobe").Set("menuBtn", Child("WardrobeMenu"));
        wardrobe.gameObject.AddComponent<Button>().onClick.AddListener(wardrobe.HandleMenuBtn);
        // Play and Wardrobe form the list that HideButtons turns off. The end panel starts
        // inactive.
        Add<MainMenuManager>("MainMenuManager").Set("buttons", new[] { Button("Play", null, intro.StartGame).gameObject, wardrobe.gameObject }).endPanel = Art("EndPanel", null, false);

        // Music and Sfx each get a slider. Only the Sfx controller has NeedToPlaySfx set.
        foreach ((string bus, bool sfx) in new[] { ("Music", false), ("Sfx", true) })
        {
            AudioBusController controller = Add<AudioBusController>(bus);
            controller.Set("slider", Add<Slider>("Slider", controller.gameObject)).Set("RTPCName", bus).NeedToPlaySfx = sfx;
        }
        GameObject background = new GameObject("Background", typeof(RectTransform), typeof(Image));
        background.GetComponent<Image>().sprite = new Sprite { name = "Clouds" };
        // The background rect is 3000 wide, which BackgroundScrollUI scrolls at 100 with a
        // vertical bob of at most 10.
        background.GetComponent<RectTransform>().rect = new Rect { width = 3000f };
        background.AddComponent<BackgroundScrollUI>().Set("background", background.transform).Set("scrollSpeed", 100f).Set("maxY", 10f).Set("yFrequency", 1f);
        TutoPanelManager tuto = Sounds(Add<TutoPanelManager>("Tuto"));
        tuto.Set("tutoPanels", Enumerable.Range(0, 3).Select(i => Art("Panel" + i, tuto.gameObject)).ToArray());
        Button("Previous", tuto.gameObject, tuto.PreviousPanel);
        Button("Next", tuto.gameObject, tuto.NextPanel);
        Add<TEST>("TEST");
        Art("Title").AddComponent<TremblementObjet>();
        GameObject shop = Child("Shop");
        foreach (Items item in Items)
        {
            // Each button's lambda keeps its own item. ItemsManager.Instance is looked up at click
            // time, not at build time.
            Button("Buy" + item.ID, shop, () => ItemsManager.Instance.BuyItem(item));
        }
    }

    private static void Game()
    {
        // The "Player" tag is what Food.OnTriggerEnter2D checks before applying a food.
        GameObject player = new GameObject("Player") { tag = "Player" };
        Art("Body", player);
        // In the engine's physics, a gravity scale of 0.3 lowers the vertical velocity by 9.81 ×
        // 0.3 / 60 ≈ 0.049 each frame.
        player.AddComponent<Rigidbody2D>().gravityScale = 0.3f;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>().layerCount = 8;
        // The rainbow particle object starts inactive. Both Player and Player_Skin receive a
        // reference to it.
        GameObject rainbow = Add<ParticleSystem>("Rainbow", player, false).gameObject;
        Sounds(player.AddComponent<Player>()).Set("shield", Art("Shield", player, false)).Set("MagicPowder", Art("MagicPowder", player, false))
            .Set("MagicPotionPop", Art("MagicPotionPop", player, false)).Set("explosionMortPrefab", Engine.Prefab(Art("Explosion")))
            .Set("rainbowFart", rainbow.GetComponent<ParticleSystem>());
        player.AddComponent<Player_Skin>().Set("animator", player.GetComponent<Animator>()).Set("rainbowFart", rainbow);

        GameManager manager = Add<GameManager>("GameManager");
        GameObject replay = Art("Replay", null, false), retirement = Art("Retirement", null, false);
        manager.Set("replayPannel", replay).Set("retirementPannel", retirement);
        // Again reloads Game. Each panel's Menu button, added below, returns to MainMenu.
        Button("Again", replay, () => manager.LoadScene("Game"));
        Button("Resume", retirement, manager.ToggleRetirementPannel);
        foreach (GameObject panel in new[] { replay, retirement })
        {
            Button("Menu", panel, () => manager.LoadScene("MainMenu"));
        }
        Add<Likes_Manager>("Likes_Manager").Set("likesText", Add<TextMeshProUGUI>("Likes").Set("text", "0"));
        Game_Likes_UI likesUi = Add<Game_Likes_UI>("Game_Likes_UI");
        likesUi.LikesDisplay = Art("LikesDisplay");
        likesUi.Ballon = Art("Ballon");
        GameLikesAnim likesAnim = Add<GameLikesAnim>("GameLikesAnim");
        likesAnim.Set("animator", likesAnim.gameObject.AddComponent<Animator>());
        Add<ScaleManager>("ScaleManager").Set("needle", Art("Needle").transform);
        Add<FoodSpawner>("FoodSpawner").Set("foods", Foods.ToList());
        // Border is solid, so touching it sends collision messages. Sky and Ocean are triggers, so
        // they send OnTriggerEnter2D, each at its fixed height.
        foreach ((string tag, float y, bool trigger) in new[] { ("Border", 5f, false), ("Sky", 8f, true), ("Ocean", -5f, true) })
        {
            BoxCollider2D hazard = Add<BoxCollider2D>(tag);
            hazard.gameObject.tag = tag;
            hazard.isTrigger = trigger;
            hazard.transform.position = new Vector3(0f, y, 0f);
        }
    }
}
