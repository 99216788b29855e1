using TMPro;
using UnityEngine;

public class Likes_Manager : Singleton<Likes_Manager>
{
    public const string BestScoreKey = "BestScore";

    [SerializeField] private TextMeshProUGUI likesText;

    private float likes;
    private float bonus = 1f;

    /// <summary>
    /// Gains are multiplied by the bonus, losses are not. A new best score is saved at once.
    /// </summary>
    public void AddLikes(float amount)
    {
        likes += amount > 0f ? amount * bonus : amount;
        if (likes > PlayerPrefs.GetFloat(BestScoreKey, 0f))
        {
            PlayerPrefs.SetFloat(BestScoreKey, likes);
        }
        likesText.text = likes.ToString("0");
    }

    public void UpdateBonus()
    {
        bonus = Player.Instance.playerBody.localScale.x;
    }

    public void ResetLikes()
    {
        likes = 0f;
        PlayerPrefs.SetFloat(BestScoreKey, 0f);
    }
}
