/*
 * Displays one achievement as a card. SetupAchievement copies the asset's progress, reward and
 * claim flag into fields, enables the reward button once progress reaches the goal, removes the
 * button once claimed, and fills the image and texts. ClaimLollys pays the reward once, marks the
 * asset claimed and adds progress to achievements 135 to 139. It then reruns setup, saves, and
 * asks the menu to rebuild every card. Hovering enlarges the image by scaleMultiplier relative to
 * the scale captured in Start.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.CompilerServices;

public class AchievementCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [SerializeField] private Image achievementImage;
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI description;

    [SerializeField] private TextMeshProUGUI progress; 
    [SerializeField] private TextMeshProUGUI lollysRewards;
    [SerializeField] private Button rewardButton;

    
    private Achievements _achievement;
    Vector3 startScale;

    public float scaleMultiplier = 1.15f;

    private int ProgressToCheck;
    private int ProgressToCheckToUnlock;
    private int lollysToClaim;
    private bool hasBeenClaimed;

    Achievements AchievementLoaded { get; set; }
    void Start()
    {
        startScale = transform.localScale;
      
    }

    public void SetupAchievement(Achievements achievement)
    {
        _achievement = achievement;
        AchievementLoaded = achievement;

        ProgressToCheck = achievement.CurrentProgress;
        ProgressToCheckToUnlock = achievement.ProgressToUnlock;
        lollysToClaim = achievement.lollysRewards;
        hasBeenClaimed = achievement.HasBeenClaimed;

        
        CheckUnlockStatus();
        CheckRewardsButtonStatus();
        achievementImage.sprite = achievement.Sprite;
        title.text = achievement.Title;
        description.text = achievement.Description;

        // TextMeshPro turns <br> into line breaks, so 3 of 10 shows as three lines: 3, /, 10.
        progress.text = achievement.CurrentProgress + "<br>/<br>" + achievement.ProgressToUnlock.ToString();
        lollysRewards.text = achievement.lollysRewards.ToString();

        // Mettre à jour les trucs 
        if (hasBeenClaimed)
        {
            // Every card writes endPanel, so after a full rebuild the card set up last decides
            // whether it is shown; only a claimed 139 shows it.
            if (AchievementLoaded.ID == "139")
            {
                progress.text = "Yiahhhhh";
                MainMenuManager.Instance.endPanel.SetActive(true);
                
            }

            else
            {
                progress.text = "";
                MainMenuManager.Instance.endPanel.SetActive(false);
            }


            if (AchievementLoaded.ID == "133")
            {
                achievementImage.sprite = achievement.SpriteBonus;
                
            }
        }
        else
        {
            MainMenuManager.Instance.endPanel.SetActive(false);
        }
    }
    public Achievements GetAchievement()
    {
        return _achievement;
    }

    void CheckUnlockStatus()
    {
        // This only ever turns the button on; with progress 4 of 5, the button is left as the
        // prefab set it.
        if (ProgressToCheck >= ProgressToCheckToUnlock)
        {
            AchievementUnlocked(AchievementLoaded);
        }

    }

    void CheckRewardsButtonStatus()
    {
        if (rewardButton != null && AchievementLoaded.HasBeenClaimed)
        {
            // Destroying the whole button object stops a claimed reward from being clicked again;
            // the null check covers later calls after it is gone.
            Destroy(rewardButton.gameObject);
        }
    }
    void AchievementUnlocked(Achievements achievement)
    {
        if (AchievementLoaded == achievement)
        {
            rewardButton.interactable = true; 
        }
    }

    public void ClaimLollys()
    {
        if (!AchievementLoaded.HasBeenClaimed)
        {
            AudioManager.Instance.lolysClaimedSfx.Post(gameObject);
            LollysManager.Instance.AddLollys(lollysToClaim);
            LollysManager.Instance.SetLollys();
            // This is set before SetupAchievement below so that the claimed branch runs and the
            // button is removed.
            AchievementLoaded.HasBeenClaimed = true;

            AchievementManager.Instance.AddProgress("135", 1);
            AchievementManager.Instance.AddProgress("136", 1);
            AchievementManager.Instance.AddProgress("137", 1);
            AchievementManager.Instance.AddProgress("138", 1);
            AchievementManager.Instance.AddProgress("139", 1);

            SetupAchievement(_achievement);
            CheckRewardsButtonStatus();
            // This rebuilds all cards and destroys this one too; Unity destroys objects at frame
            // end, so the calls after it still run.
            Achievement_MainMenu_UI.Instance.UpdateAchievementsCard();
            FoodInfosManager.Instance.LoadFoodVignettes();
            AchievementManager.Instance.SaveAchievements();
            Skin_MainMenu_Ui.Instance.CheckAndUnlockSkins();

            if (AchievementLoaded.ID == "131" || AchievementLoaded.ID == "132" || AchievementLoaded.ID == "133")
            {
                Skin_MainMenu_Ui.Instance.HandleAnimUnlockSkin();
            }

        }
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Scaling always starts from startScale, so repeated enters don't compound; with 1.15, a
        // scale of 1 becomes 1.15.
        achievementImage.transform.localScale = startScale * scaleMultiplier;

        if(AchievementLoaded != null && AchievementLoaded.ID == "115")
        {
            AudioManager.Instance.PlayPopSfx.Post(gameObject);
        }
       
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        achievementImage.transform.localScale = startScale;
    }
}
