using UnityEngine;

[System.Serializable]
public class AchievementsData
{
    /// <summary>
    /// These are parallel arrays: index i in all three refers to the same achievement, so the
    /// lengths must match.
    /// </summary>
    public string[] AchievementID;  // Liste des IDs des succès
    public int[] CurrentProgress;   // Liste des progressions
    public bool[] HasBeenClaimed;   // Liste des statuts des récompenses
}
