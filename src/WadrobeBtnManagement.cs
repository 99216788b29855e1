/*
 * Each call flips the menu button's own active state, showing or hiding it.
 */
using UnityEngine;

public class WadrobeBtnManagement : MonoBehaviour
{
    [SerializeField] private GameObject menuBtn;
    public void HandleMenuBtn()
    {
        menuBtn.SetActive(!menuBtn.activeSelf);
    }
}
