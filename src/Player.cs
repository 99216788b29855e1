/*
 * Controls the player character during play. Start caches the Rigidbody2D, the Animator and the
 * child Body. Update raises OnMassChanged when the mass changes; unless the player is retired, it
 * also reads the jump key to fly, keys 1 to 3 to use the first three items, and key 4 to open the
 * retirement panel. Trigger and collision handlers add achievement progress per tag and apply like
 * penalties and reactions; the penalties and reactions are skipped while the benediction shield is
 * up. IsPlayerStillHealthy kills the player when mass or body width leaves its range, and the
 * reset and benediction methods are the item effects.
 */
using System.Collections;
using UnityEngine;

public class Player : Singleton<Player>
{
    /// <summary>
    /// Upward force per Fly, applied as one AddForce in the default force mode.
    /// </summary>
    private float power = 100f;
    [HideInInspector] public Rigidbody2D rb;
    [HideInInspector] public Transform playerBody; 
    [HideInInspector] public Animator animator;

    /// <summary>
    /// Death limits checked by IsPlayerStillHealthy. Body X scale must stay strictly between 0.2
    /// and 2.5, and mass strictly between 0.15 and 1.8; reaching either bound kills the player.
    /// </summary>
    private float destroyFatMinThreshold = 0.2f; 
    private float destroyFatMaxThreshold = 2.5f; 
    private float destroyWeightMinThreshold = 0.15f; 
    private float destroyWeightMaxThreshold = 1.8f;

    [HideInInspector] public bool isBenedictionActive;
    [HideInInspector] public bool isElectrified;
    [HideInInspector] public bool isRetired;
    [Header("Super Power")]
    [SerializeField] private GameObject shield;

    [SerializeField] private GameObject MagicPowder;
    [SerializeField] private GameObject MagicPotionPop;

    [Header("Visual Fx")]
    [SerializeField] private GameObject explosionMortPrefab;
    [SerializeField] private ParticleSystem rainbowFart;
   

    [Header("Sound Fx")]
    public AK.Wwise.Event playFlySFX;
    public AK.Wwise.Event playDieSFX;
    public AK.Wwise.Event playBooingSFX;

    /// <summary>
    /// Raised from Update with the new rb.mass whenever it differs from the last value seen.
    /// currentMass starts at 0, so the first frame reports the starting mass.
    /// </summary>
    public event System.Action<float> OnMassChanged;
    private float currentMass;

    /// <summary>
    /// Kept so that a new benediction can stop the running timer and restart the five seconds,
    /// instead of an older timer ending the shield early.
    /// </summary>
    private Coroutine disableBenedictionCoroutine;

    public event System.Action OnScaleReset;



    protected override void Awake()
    {
        base.Awake();
        
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        playerBody = transform.Find("Body");
        
    }

    void Update()
    {
        if (rb.mass != currentMass)
        {
            currentMass = rb.mass;
            OnMassChanged?.Invoke(currentMass);
        }

        if (!isRetired)
        {
            if (Input.GetButtonDown("Jump"))
            {
                Fly();
            }

            // Item USE
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                // Keys 1, 2 and 3 map to item list slots 0, 1 and 2, so the list needs at least
                // three entries.
                var item = ItemsManager.Instance.items[0];
                ItemsManager.Instance.UseItem(item);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                var item = ItemsManager.Instance.items[1];
                ItemsManager.Instance.UseItem(item);
            }

            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                var item = ItemsManager.Instance.items[2];
                ItemsManager.Instance.UseItem(item);
            }

            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                GameManager.Instance.ToggleRetirementPannel();
            }

           
        }
        
    }

    public void Fly()
    {
        // The lift is divided by rb.mass, so at mass 1.8 a press gives a little over half the
        // boost it gives at mass 1.
        rb.AddForce(Vector2.up * power);
        animator.SetTrigger("Fly");
        TriggerParticleBurst();
        
        playFlySFX.Post(this.gameObject);
        // Each flap counts toward achievement 130.
        AchievementManager.Instance.AddProgress("130", 1);
    }

    void TriggerParticleBurst()
    {

        if (rainbowFart != null)
        {
            rainbowFart.Play();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Hitting a border costs 5 likes, plays booing and counts toward 111, unless the shield is
        // up.
        if (collision.gameObject.CompareTag("Border") && !isBenedictionActive)
        {
            Likes_Manager.Instance.AddLikes(-5f);
            playBooingSFX.Post(this.gameObject);
            

            AchievementManager.Instance.AddProgress("111", 1);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Burger"))
        {
            // Each food tag feeds a whole family of IDs at once; every burger adds 1 to each of 00
            // through 07, so every achievement in that family advances together.
            AchievementManager.Instance.AddProgress("00", 1);

            AchievementManager.Instance.AddProgress("01", 1);

            AchievementManager.Instance.AddProgress("02", 1);

            AchievementManager.Instance.AddProgress("03", 1);

            AchievementManager.Instance.AddProgress("04", 1);

            AchievementManager.Instance.AddProgress("05", 1);

            AchievementManager.Instance.AddProgress("06", 1);

            AchievementManager.Instance.AddProgress("07", 1);

        }

        if (other.CompareTag("Lettuce"))
        {
            AchievementManager.Instance.AddProgress("10", 1);

            AchievementManager.Instance.AddProgress("11", 1);

            AchievementManager.Instance.AddProgress("12", 1);

            AchievementManager.Instance.AddProgress("13", 1);

            AchievementManager.Instance.AddProgress("14", 1);

            AchievementManager.Instance.AddProgress("15", 1);


        }

        if (other.CompareTag("Soda"))
        {
            AchievementManager.Instance.AddProgress("20", 1);

            AchievementManager.Instance.AddProgress("21", 1);

            AchievementManager.Instance.AddProgress("22", 1);

            AchievementManager.Instance.AddProgress("23", 1);

            AchievementManager.Instance.AddProgress("24", 1);

            AchievementManager.Instance.AddProgress("25", 1);


        }

        if (other.CompareTag("Tea"))
        {
            AchievementManager.Instance.AddProgress("30", 1);

            AchievementManager.Instance.AddProgress("31", 1);

            AchievementManager.Instance.AddProgress("32", 1);

            AchievementManager.Instance.AddProgress("33", 1);

            AchievementManager.Instance.AddProgress("34", 1);

            AchievementManager.Instance.AddProgress("35", 1);


        }

        if (other.CompareTag("IceCream"))
        {
            AchievementManager.Instance.AddProgress("40", 1);

            AchievementManager.Instance.AddProgress("41", 1);

            AchievementManager.Instance.AddProgress("42", 1);

            AchievementManager.Instance.AddProgress("43", 1);

            AchievementManager.Instance.AddProgress("44", 1);

            AchievementManager.Instance.AddProgress("45", 1);


        }

        if (other.CompareTag("Banana"))
        {
            AchievementManager.Instance.AddProgress("50", 1);

            AchievementManager.Instance.AddProgress("51", 1);

            AchievementManager.Instance.AddProgress("52", 1);

            AchievementManager.Instance.AddProgress("53", 1);

            AchievementManager.Instance.AddProgress("54", 1);

            AchievementManager.Instance.AddProgress("55", 1);


        }


        if (other.CompareTag("Pizza"))
        {
            AchievementManager.Instance.AddProgress("60", 1);

            AchievementManager.Instance.AddProgress("61", 1);

            AchievementManager.Instance.AddProgress("62", 1);

            AchievementManager.Instance.AddProgress("63", 1);

            AchievementManager.Instance.AddProgress("64", 1);

            AchievementManager.Instance.AddProgress("65", 1);
        }

        if (other.CompareTag("Carrot"))
        {
            AchievementManager.Instance.AddProgress("70", 1);

            AchievementManager.Instance.AddProgress("71", 1);

            AchievementManager.Instance.AddProgress("72", 1);

            AchievementManager.Instance.AddProgress("73", 1);

            AchievementManager.Instance.AddProgress("74", 1);

            AchievementManager.Instance.AddProgress("75", 1);
        }

        if (other.CompareTag("Like"))
        {

            AchievementManager.Instance.AddProgress("80", 1);

            AchievementManager.Instance.AddProgress("81", 1);

            AchievementManager.Instance.AddProgress("82", 1);

            AchievementManager.Instance.AddProgress("83", 1);

            AchievementManager.Instance.AddProgress("84", 1);

            AchievementManager.Instance.AddProgress("85", 1);




            // Achievement progress still counts under the shield; only the like animation is
            // skipped.
            if (!isBenedictionActive)
            {
                GameLikesAnim.Instance.PlayAnim();
            }

        }

        if (other.CompareTag("Dislike"))
        {
            {
                AchievementManager.Instance.AddProgress("86", 1);

                if (!isBenedictionActive)
                {
                    GameLikesAnim.Instance.PlayAnim();
                }
            }

        }

        if (other.CompareTag("Fishlike"))
        {
            AchievementManager.Instance.AddProgress("87", 1);


        }

        if (other.CompareTag("Tourista"))
        {
            AchievementManager.Instance.AddProgress("88", 1);


        }

        if (other.CompareTag("Unicorne"))
        {
            AchievementManager.Instance.AddProgress("133", 1);

        }


            if (other.CompareTag("Spark") && !isBenedictionActive)
        {
            // A spark costs 100 likes, twenty times a border hit, and plays the electrified
            // reaction and sound.
            Likes_Manager.Instance.AddLikes(-100f);
            animator.SetTrigger("Electrified");
            AudioManager.Instance.KirBurgerElectrifiedSfx.Post(gameObject);
        }

        // Sky and Ocean only play a reaction and a sound; they change no likes here.
        if (other.CompareTag("Sky") && !isBenedictionActive)
        {
            animator.SetTrigger("Electrified");
            AudioManager.Instance.KirBurgerElectrifiedSfx.Post(gameObject);
        }

        if (other.CompareTag("Ocean") && !isBenedictionActive)
        {
            animator.SetTrigger("Soaked");
            AudioManager.Instance.KirBurgerSoakedSfx.Post(gameObject);
        }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first hit, so only one death achievement is
    /// counted. Mass is checked before width: mass 2.0 with body scale 3 counts 113, not 115.
    /// </summary>
    public void IsPlayerStillHealthy()
    {
        // Death for being to heavy
        if (rb.mass >= destroyWeightMaxThreshold)
        {
            PlayerDie();
            AchievementManager.Instance.AddProgress("113", 1);

        }

        // Death to being to...light
        else if (rb.mass <= destroyWeightMinThreshold)
        {
            PlayerDie();
            AchievementManager.Instance.AddProgress("112", 1);

        }

        // Death for being to obese
        else if (playerBody.localScale.x >= destroyFatMaxThreshold)
        {
            PlayerDie();
            AchievementManager.Instance.AddProgress("115", 1);

        }

        // Death for being te slim
        else if (playerBody.localScale.x <= destroyFatMinThreshold)
        {
            PlayerDie();
            AchievementManager.Instance.AddProgress("114", 1);

        }
    }

    public void PlayerDie()
    {
        var explosion = Instantiate(explosionMortPrefab, transform.position, Quaternion.identity);
        // The explosion matches the body width; a body at X scale 2 sets the explosion to scale 2
        // on all axes.
        explosion.transform.localScale = Vector3.one * playerBody.localScale.x;
        // Unity destroys the object at the end of the frame, so posting the death sound on it
        // right after still has a valid target.
        Destroy(gameObject);
        playDieSFX.Post(this.gameObject);
        Game_Likes_UI.Instance.LikesDisplay.SetActive(false);
        Game_Likes_UI.Instance.Ballon.SetActive(false);
        GameManager.Instance.ToggleReplayPannel();
            
        
    }

    public void ResetWeight()
    {
        // Mass 1 sits inside the 0.15 to 1.8 range; the scale needle is reset to match and the
        // powder effect is shown.
        rb.mass = 1f;
        ScaleManager.Instance.ResetNeedle();
        MagicPowder.SetActive(true);

    }

    public void ResetScale()
    {
        playerBody.localScale = Vector3.one;
        Likes_Manager.Instance.UpdateBonus();
        MagicPotionPop.SetActive(true);
        OnScaleReset?.Invoke();
        // The pop effect is hidden again after 20 rendered frames, so how long it stays on screen
        // depends on frame rate.
        StartCoroutine(DisableAfterFrames(20)); 
    }

    private IEnumerator DisableAfterFrames(int frameCount)
    {
        for (int i = 0; i < frameCount; i++)
        {
            yield return null;
        }
        MagicPotionPop.SetActive(false);

    }

    // BENEDICTION action
    public void UsingBenediction()
    {
        isBenedictionActive = true;
        shield.SetActive(true);
        // Switches the Wwise state for the shield; the timer below switches it back to alive after
        // five seconds.
        AudioManager.Instance.benedictionState.SetValue();

        if (disableBenedictionCoroutine != null)
        {
            StopCoroutine(disableBenedictionCoroutine);
        }
        disableBenedictionCoroutine = StartCoroutine(DisableBenedictionAfterDelay());
    }

    private IEnumerator DisableBenedictionAfterDelay()
    {
        yield return new WaitForSeconds(5f);
        isBenedictionActive = false;
        shield.SetActive(false);
        AudioManager.Instance.aliveState.SetValue();

    }
}
