/*
 * Builds the achievement list in the main menu. Old cards are cleared, then one card prefab is
 * instantiated for each entry of AchievementManager.Instance.achievements; UpdateAchievementsCard
 * reruns that rebuild. From Start to OnDestroy it listens to the static unlock event and
 * reconfigures only the card holding the unlocked asset.
 */
using UnityEngine;

public class Achievement_MainMenu_UI : Singleton<Achievement_MainMenu_UI>
{
    [SerializeField] private AchievementCard achievementCardPrefab; // Prefab de chaque carte de succès
    [SerializeField] private Transform achievementPanelContainer; // Conteneur pour organiser l'affichage

  
    void Start()
    {

        AchievementManager.OnAchievementUnlocked += HandleAchievementUnlocked;
        LoadAchievementsUI();
    }

 
    private void LoadAchievementsUI()
    {
        // Supprimer les anciennes cartes avant de rafraîchir
        foreach (Transform child in achievementPanelContainer)
        {
            Destroy(child.gameObject);
        }

        foreach (var achievement in AchievementManager.Instance.achievements)
        {
            // Instancier une carte pour chaque succès
            var card = Instantiate(achievementCardPrefab, achievementPanelContainer);
            card.SetupAchievement(achievement);
        }
    }

    private void HandleAchievementUnlocked(Achievements unlockedAchievement)
    {
       
        foreach (Transform child in achievementPanelContainer)
        {
            AchievementCard card = child.GetComponent<AchievementCard>();
       
            // Cards are matched by asset reference, and the loop stops at the first card found.
            if (card != null && card.GetAchievement() == unlockedAchievement)
            {
                card.SetupAchievement(unlockedAchievement);
                break;
            }
        }
       

    }

    void OnDestroy()
    {
        // The event is static, so without this removal it would keep pointing at this destroyed
        // object.
        AchievementManager.OnAchievementUnlocked -= HandleAchievementUnlocked;
    }

    public void UpdateAchievementsCard()
    {
        LoadAchievementsUI();
    }
}
