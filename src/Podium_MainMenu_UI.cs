/*
 * On Start, shows the saved best score and turns on each podium layer whose threshold that score
 * reaches.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Podium_MainMenu_UI : Singleton<Podium_MainMenu_UI>
{
    [SerializeField] private TextMeshProUGUI bestScoreText;
    [SerializeField] private List<BestScoreDisplay> bestScoreDisplays;

    void Start()
    {
        SetInfos();
    }

    public void SetInfos()
    {
        float bestScore = PlayerPrefs.GetFloat(Likes_Manager.BestScoreKey, 0f);
        bestScoreText.text = bestScore.ToString("0");

        foreach (BestScoreDisplay display in bestScoreDisplays)
        {
            // The threshold counts as reached at equality, so a best of exactly 100 shows the 100
            // layer.
            display.layerObject.SetActive(bestScore >= display.minLikes);
        }
    }
}
