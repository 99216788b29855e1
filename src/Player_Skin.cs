/*
 * Applies the saved skin when the player starts. It loads the current skin index from Skin_Manager
 * and picks the animator layers for that skin.
 */
using UnityEngine;

public class Player_Skin : Singleton<Player_Skin>
{
    private int SkinToSet;

    [SerializeField] private Animator animator;
    [SerializeField] private GameObject rainbowFart;

    void Start()
    {
        Skin_Manager.Instance.LoadCurrentSkin();
        SkinToSet = Skin_Manager.Instance.CurrentSkin;
        SetSkinAnim(SkinToSet);

    }

    void SetSkinAnim(int skin)
    {
        // Every layer is zeroed first so that a skin's layers never blend with another's. Layer 5
        // is then on for every skin except 2, which uses layer 7 instead.
        for (int i = 0; i < animator.layerCount; i++)
        {
            animator.SetLayerWeight(i, 0f);
        }

        animator.SetLayerWeight(5, 1f);
        switch (skin)
        {
            case 0:
                animator.SetLayerWeight(1, 1f);
                break;
            case 1:
                animator.SetLayerWeight(2, 1f);
                break;
            case 2:
                animator.SetLayerWeight(3, 1f);
                animator.SetLayerWeight(5, 0f); 
                animator.SetLayerWeight(7, 1f); 
                break;
            case 3:
                animator.SetLayerWeight(4, 1f); 
                // Only skin 3 turns the rainbow effect object on; no case turns it off here.
                rainbowFart.SetActive(true);
                break;

            default:
                // An unknown index leaves only layer 5 weighted.
                Debug.LogWarning("Skin non pris en charge: " + skin);
                break;
        }
    }
}
