/*
 * Drives the intro animator. Start loops forever: every five seconds it picks a FlyIndex from 0 to
 * 3 and fires Move. The public methods start the game, remove the burger image, load the game and
 * play the wing sound.
 */
using System.Collections;
using UnityEngine;

public class AnimIntro : Singleton<AnimIntro>
{
    public Animator anim;
    public GameObject burgerImg;

    private IEnumerator Start()
    {
        anim = GetComponent<Animator>();

        while (true)
        {
            yield return new WaitForSeconds(5f);

            anim.SetInteger("FlyIndex", UnityEngine.Random.Range(0, 4));
            anim.SetTrigger("Move");
        }
    }

    public void StartGame()
    {
        anim.SetTrigger("StartGame");
        MainMenuManager.Instance.HideButtons();
        AudioManager.Instance.StartGameSfx.Post(gameObject);
    }

    public void DestroyBurgerImg()
    {
        Destroy(burgerImg);
    }

    public void LoadGame()
    {
        MainMenuManager.Instance.LoadGame();
    }

    public void PlayWingsSound()
    {
        AudioManager.Instance.playWingsSound.Post(gameObject);
    }
}
