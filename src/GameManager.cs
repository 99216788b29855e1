using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    [SerializeField] private GameObject replayPannel;
    [SerializeField] private GameObject retirementPannel;

    public void ToggleReplayPannel()
    {
        replayPannel.SetActive(!replayPannel.activeSelf);
    }

    public void ToggleRetirementPannel()
    {
        retirementPannel.SetActive(!retirementPannel.activeSelf);
    }

    // Les boutons des panneaux : "Game" pour rejouer, "MainMenu" pour revenir au menu.
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
