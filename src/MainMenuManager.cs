/*
 * Hides the main menu buttons and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : Singleton<MainMenuManager>
{
    public GameObject endPanel;
    [SerializeField] private GameObject[] buttons;

    public void HideButtons()
    {
        foreach (GameObject button in buttons)
        {
            button.SetActive(false);
        }
    }

    public void LoadGame()
    {
        SceneManager.LoadScene("Game");
    }
}
