/*
 * Plays the "Play" trigger on the likes animation.
 */
using UnityEngine;

public class GameLikesAnim : Singleton<GameLikesAnim>
{
    [SerializeField] private Animator animator;

    public void PlayAnim()
    {
        animator.SetTrigger("Play");
    }
}
