/*
 * Asset describing one food type. It holds the name, text, model and sprite, tuning values for
 * speed, weight, fat, spawn chance and likes, and the X and Y bounds for its spawn position.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FoodData")]
public class FoodData : ScriptableObject
{
    [Header("ID")]
    public string foodName; 
    public string description;
    public GameObject foodModel;
    public Sprite Sprite;

    [Header("Caracteristiques")]
    public float speed;
    public float weightScaler;
    public float fatScaler;
    public float spawnProbability;
    public float likes;
    public string extraInfos;


    [Header("Valeurs de SpawnPos")]
    public float minY;
    public float maxY;
    public float minX;
    public float maxX;
   

}
