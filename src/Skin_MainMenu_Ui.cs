/*
 * Wires each skin button to choose its skin. A button is enabled only when its unlocking
 * achievement has been claimed, and an animation trigger is played for a newly unlocked skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skin_MainMenu_Ui : Singleton<Skin_MainMenu_Ui>
{
    [SerializeField] private Button[] skinButtons; // Un bouton par skin, 0 à 3
    [SerializeField] private Animator animator;

    // Skin i is unlocked by claiming achievement i; skin 0 needs none.
    private readonly string[] unlockAchievementIDs = { "", "131", "132", "133" };

    void Start()
    {
        for (int i = 0; i < skinButtons.Length; i++)
        {
            // Copying the index into a local gives each listener its own skin number instead of
            // the loop's final value.
            int skin = i;
            skinButtons[i].onClick.AddListener(() => Skin_Manager.Instance.SetCurrentSkin(skin));
        }
        CheckAndUnlockSkins();
    }

    public void CheckAndUnlockSkins()
    {
        for (int i = 0; i < skinButtons.Length; i++)
        {
            // Button 0 is always enabled. An ID missing from the achievement list leaves its
            // button disabled.
            skinButtons[i].interactable = i == 0 || AchievementManager.Instance.achievements.Exists(a => a.ID == unlockAchievementIDs[i] && a.HasBeenClaimed);
        }
    }

    public void HandleAnimUnlockSkin()
    {
        animator.SetTrigger("UnlockSkin");
    }
}
