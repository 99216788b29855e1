/*
 * Spawns food forever, one piece every spawnInterval seconds. Each piece is chosen at random by
 * weight and placed at a random point inside that food's X and Y range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoodSpawner : MonoBehaviour
{
    [SerializeField] private List<FoodData> foods;
    [SerializeField] private float spawnInterval = 1.5f;

    private IEnumerator Start()
    {
        while (true)
        {
            // The wait comes first, so the first food appears after 1.5 seconds, not at once.
            yield return new WaitForSeconds(spawnInterval);

            FoodData food = PickFood();
            Vector3 position = new Vector3(Random.Range(food.minX, food.maxX), Random.Range(food.minY, food.maxY), 0f);
            Instantiate(food.foodModel, position, Quaternion.identity);
        }
    }

    // Each food's chance is its spawnProbability over the sum of them all.
    private FoodData PickFood()
    {
        float total = 0f;
        foreach (FoodData food in foods)
        {
            total += food.spawnProbability;
        }

        // Weights 1 and 3 give a total of 4. A pick of 2.5 is not below 1, drops to 1.5 and is
        // below 3, so the second food is chosen.
        float pick = Random.Range(0f, total);
        foreach (FoodData food in foods)
        {
            if (pick < food.spawnProbability)
            {
                return food;
            }
            pick -= food.spawnProbability;
        }
        // This is reached only when the pick is not below any remaining weight, e.g. when it lands
        // exactly on the total.
        return foods[foods.Count - 1];
    }
}
