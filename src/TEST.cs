/*
 * Editor tool that puts a Reset All button in the inspector. It clears lollys, achievements,
 * likes, items and skin, wipes and saves all PlayerPrefs, then refreshes the podium, skin, food
 * and end-panel UI.
 */
using UnityEngine;
using NaughtyAttributes;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class TEST : MonoBehaviour
{
    [Button("Reset All")]
    public void ResetAll()
    {
        LollysManager.Instance.ResetLollys();
        AchievementManager.Instance.ResetProgress();
        Likes_Manager.Instance.ResetLikes();
        ItemsManager.Instance.ResetItems();
        Skin_Manager.Instance.ResetSkin();
        

        // Runs after the manager resets, so any values they wrote to PlayerPrefs are erased too.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        Podium_MainMenu_UI.Instance.SetInfos();
        Skin_MainMenu_Ui.Instance.CheckAndUnlockSkins();
        FoodInfosManager.Instance.RemoveUnicornFoodData();
        MainMenuManager.Instance.endPanel.SetActive(false);
    }
}
