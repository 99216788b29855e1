/*
 * Holds the lolly total, saves it on each change and shows it in a text field. Start loads the
 * saved total before the first display.
 */
using TMPro;
using UnityEngine;

public class LollysManager : Singleton<LollysManager>
{
    private const string SaveKey = "Lollys";

    [SerializeField] private TextMeshProUGUI lollysText;

    public int Lollys { get; private set; }

    void Start()
    {
        Lollys = PlayerPrefs.GetInt(SaveKey, 0);
        SetLollys();
    }

    public void AddLollys(int amount)
    {
        // The total is saved but the text is not refreshed, so callers follow with SetLollys as
        // BuyItem does.
        Lollys += amount;
        PlayerPrefs.SetInt(SaveKey, Lollys);
    }

    public void SetLollys()
    {
        lollysText.text = Lollys.ToString();
    }

    public void ResetLollys()
    {
        Lollys = 0;
        PlayerPrefs.SetInt(SaveKey, Lollys);
        SetLollys();
    }
}
