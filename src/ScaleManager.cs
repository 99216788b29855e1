using UnityEngine;

public class ScaleManager : Singleton<ScaleManager>
{
    [SerializeField] private Transform needle;
    [SerializeField] private float degreesPerMass = 90f;

    void Start()
    {
        Player.Instance.OnMassChanged += SetNeedle;
    }

    public void ResetNeedle()
    {
        SetNeedle(1f);
    }

    // Mass 1 points the needle straight up; heavier turns it clockwise.
    private void SetNeedle(float mass)
    {
        needle.localEulerAngles = new Vector3(0f, 0f, (1f - mass) * degreesPerMass);
    }
}
