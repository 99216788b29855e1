/*
 * Keeps the object jittering around the position it had at Start, with Perlin noise sampled over
 * unscaled time and scaled by amplitude; any other movement is overwritten every frame.
 */
using UnityEngine;

public class TremblementObjet : MonoBehaviour
{
    [SerializeField] private float amplitude = 0.1f;
    [SerializeField] private float vitesse = 10f;
    private Vector3 positionInitiale;
    private void Start()
    {
        positionInitiale = transform.position;
    }
    private void Update()
    {
        // Noise of roughly 0 to 1 is mapped to about -1 to 1, so each axis swings up to amplitude
        // either way; unscaled time keeps it shaking while timeScale is 0.
        float offsetX = Mathf.PerlinNoise(Time.unscaledTime * vitesse, 0f) * 2 - 1;
        float offsetY = Mathf.PerlinNoise(0f, Time.unscaledTime * vitesse) * 2 - 1;
        float offsetZ = Mathf.PerlinNoise(Time.unscaledTime * vitesse * 2, Time.unscaledTime * vitesse * 2) * 2 - 1;
        Vector3 trembling = new Vector3(offsetX, offsetY, offsetZ) * amplitude;
        transform.position = positionInitiale + trembling;
    }
}
