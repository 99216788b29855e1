/*
 * Holds one achievement's definition and its saved progress. Progress is added without a cap and
 * counts as unlocked once it equals or passes the goal, e.g. 10 of 10.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Achievements")]
public class Achievements : ScriptableObject
{
    public string ID;
    public string Title;
    public string Description;
    public int ProgressToUnlock;
    public int lollysRewards;
    public Sprite Sprite;
    public Sprite SpriteBonus;
    public bool HasBeenClaimed;
    

    public int CurrentProgress;

    public void AddProgress(int amount)
    {
        CurrentProgress += amount;
    }

    public bool IsUnlocked()
    {
        return CurrentProgress >= ProgressToUnlock;
    }
}
