/*
 * Shows one vignette per food in the gallery list. The unicorn is added after its achievement is
 * claimed, and RemoveUnicornFoodData takes it out again. Both paths rebuild the whole container
 * from the current list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FoodInfosManager : Singleton<FoodInfosManager>
{
    [SerializeField] private List<FoodData> foodDatas;
    [SerializeField] private FoodData unicornFoodData;
    [SerializeField] private Image vignettePrefab;
    [SerializeField] private Transform vignetteContainer;

    void Start()
    {
        LoadFoodVignettes();
    }

    public void LoadFoodVignettes()
    {
        // The unicorn joins the gallery once achievement 133 is claimed.
        if (!foodDatas.Contains(unicornFoodData) && AchievementManager.Instance.achievements.Exists(a => a.ID == "133" && a.HasBeenClaimed))
        {
            // The Contains check keeps repeated calls from adding the unicorn twice.
            foodDatas.Add(unicornFoodData);
        }
        UpdateVignettes();
    }

    public void RemoveUnicornFoodData()
    {
        foodDatas.Remove(unicornFoodData);
        UpdateVignettes();
    }

    private void UpdateVignettes()
    {
        foreach (Transform child in vignetteContainer)
        {
            // Destroy takes effect at the end of the frame, so the old vignettes disappear then
            // and only the new ones remain.
            Destroy(child.gameObject);
        }

        foreach (FoodData food in foodDatas)
        {
            // Copies are made in list order, one per food, each showing that food's sprite.
            Instantiate(vignettePrefab, vignetteContainer).sprite = food.Sprite;
        }
    }
}
