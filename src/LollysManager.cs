using TMPro;
using UnityEngine;

public class LollysManager : Singleton<LollysManager>
{
    [SerializeField] private TextMeshProUGUI lollysText;

    public int Lollys { get; private set; }

    void Start()
    {
        Lollys = PlayerPrefs.GetInt("Lollys", 0);
        SetLollys();
    }

    public void AddLollys(int amount)
    {
        Lollys += amount;
        PlayerPrefs.SetInt("Lollys", Lollys);
    }

    public void SetLollys()
    {
        lollysText.text = Lollys.ToString();
    }

    public void ResetLollys()
    {
        Lollys = 0;
        PlayerPrefs.SetInt("Lollys", Lollys);
        SetLollys();
    }
}
