/*
 * Keeps the achievement assets' progress in PlayerPrefs as one JSON record of parallel arrays:
 * IDs, progress and claim flags. Awake restores that record, AddProgress updates one achievement,
 * raises the unlock event and saves, and ResetProgress clears everything and saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : PersistentSingleton<AchievementManager>
{
    public List<Achievements> achievements;

    /// <summary>
    /// Raised only when progress moves an achievement from locked to unlocked, not on later
    /// additions.
    /// </summary>
    public static event System.Action<Achievements> OnAchievementUnlocked;

    private const string SaveKey = "AchievementsData";

    protected override void Awake()
    {
        base.Awake();

        // Loads the saved progress back into the achievements, matched by ID.
        AchievementsData data = JsonUtility.FromJson<AchievementsData>(PlayerPrefs.GetString(SaveKey, "{}"));
        // With nothing saved the JSON is "{}", so AchievementID stays null and nothing is
        // restored. Saved IDs missing from the list are skipped, and entries at the same index
        // belong together.
        for (int i = 0; data.AchievementID != null && i < data.AchievementID.Length; i++)
        {
            Achievements achievement = achievements.Find(a => a.ID == data.AchievementID[i]);
            if (achievement != null)
            {
                achievement.CurrentProgress = data.CurrentProgress[i];
                achievement.HasBeenClaimed = data.HasBeenClaimed[i];
            }
        }
    }

    public void AddProgress(string id, int amount)
    {
        Achievements achievement = achievements.Find(a => a.ID == id);
        if (achievement == null)
        {
            return;
        }

        // Checking the state both before and after the change is what keeps the event from firing
        // a second time.
        bool wasUnlocked = achievement.IsUnlocked();
        achievement.AddProgress(amount);
        if (!wasUnlocked && achievement.IsUnlocked())
        {
            OnAchievementUnlocked?.Invoke(achievement);
        }
        // Every call writes the whole record, even when the achievement was already unlocked.
        SaveAchievements();
    }

    public void SaveAchievements()
    {
        AchievementsData data = new AchievementsData
        {
            AchievementID = achievements.ConvertAll(a => a.ID).ToArray(),
            CurrentProgress = achievements.ConvertAll(a => a.CurrentProgress).ToArray(),
            HasBeenClaimed = achievements.ConvertAll(a => a.HasBeenClaimed).ToArray()
        };
        PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(data));
    }

    public void ResetProgress()
    {
        foreach (Achievements achievement in achievements)
        {
            achievement.CurrentProgress = 0;
            achievement.HasBeenClaimed = false;
        }
        SaveAchievements();
    }
}
