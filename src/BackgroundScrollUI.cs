/*
 * Animates a UI background each frame. It slides right from its start X, bobs vertically between
 * minY and maxY, and pulses the alpha of the first Image found on or under it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundScrollUI : MonoBehaviour
{
    [SerializeField] private RectTransform background; // Le background que tu veux animer
    [SerializeField] private float scrollSpeed; 
    [SerializeField] private float resetDistance = 2100f;

    private float minY = -10f; 
    [SerializeField] private float maxY; 
    [SerializeField] private float yFrequency; 

    [Space(20f)]
    [SerializeField] private float minAlpha;
    [SerializeField] private float maxAlpha = 1f;
    [SerializeField] private float alphaFrequency = 1f;

    private float startPositionX;
    private float backgroundLength;

    void Start()
    {
        startPositionX = background.anchoredPosition.x;
        backgroundLength = background.rect.width;
    }

    void Update()
    {
        // Animation horizontale
        float offsetX = Mathf.Repeat(Time.time * scrollSpeed, backgroundLength);

        // offsetX wraps at the rect width, and this check cuts it earlier when resetDistance is
        // smaller: with width 3000 and speed 100, at 22 s the offset is 2200, which becomes 0.
        if (offsetX >= resetDistance)
        {
            background.anchoredPosition = new Vector2(startPositionX, background.anchoredPosition.y);
            offsetX = 0f;
        }

        // Mouvement vertical en sinusoïdal
        float offsetY = Mathf.Lerp(minY, maxY, Mathf.Sin(Time.time * yFrequency) * 0.5f + 0.5f);

        background.anchoredPosition = new Vector2(startPositionX + offsetX, offsetY);

        // Animation du transparency
        float alphaRatio = Mathf.Sin(Time.time * alphaFrequency);
        // Squaring the sine keeps the ratio in 0 to 1 and makes the alpha cycle twice per sine
        // period.
        float targetAlpha = Mathf.Lerp(minAlpha, maxAlpha, alphaRatio * alphaRatio);

        Image backgroundImage = background.GetComponentInChildren<Image>();
        Color color = backgroundImage.color;
        color.a = targetAlpha; 
        backgroundImage.color = color;
    }
}
