using UnityEngine;

/// <summary>
/// Serializable so threshold entries can be edited inline in the Inspector.
/// </summary>
[System.Serializable]
public class BestScoreDisplay
{
    public int minLikes; // Score minimum pour afficher ce layer
    public GameObject layerObject; // GameObject contenant le skin du paysage
}
