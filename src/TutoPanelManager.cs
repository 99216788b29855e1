/*
 * Steps through an ordered array of tutorial panels and shows only the one at currentIndex;
 * NextPanel and PreviousPanel keep the index in bounds and play a click sound, or the refusal
 * sound at either end.
 */
using UnityEngine;
using AK.Wwise;

public class TutoPanelManager : MonoBehaviour
{
    [SerializeField] private GameObject[] tutoPanels;
    public AK.Wwise.Event BtnSfx;
    public AK.Wwise.Event NoWaySfx;

    private int currentIndex = 0;

    private void Start()
    {
        UpdatePanels();
    }

    public void NextPanel()
    {
        if (currentIndex < tutoPanels.Length - 1)
        {
            currentIndex++;
            UpdatePanels();
            BtnSfx.Post(gameObject);
        }
        else
        {
            NoWaySfx.Post(gameObject);
        }
    }

    public void PreviousPanel()
    {
        if (currentIndex > 0)
        {
            currentIndex--;
            UpdatePanels();
            BtnSfx.Post(gameObject);
        }
        else
        {
            NoWaySfx.Post(gameObject);
        }
    }

    private void UpdatePanels()
    {
        for (int i = 0; i < tutoPanels.Length; i++)
        {
            // Every other panel is deactivated, so one panel shows when the array is non-empty.
            tutoPanels[i].SetActive(i == currentIndex);
        }
    }
}
