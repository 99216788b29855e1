/*
 * Moves a food left each frame until it passes destroyX, where it is removed. When the player
 * touches it, the food makes the player heavier and bigger, adds likes, updates the bonus, checks
 * health and removes itself.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    [SerializeField] private FoodData foodData;
    [SerializeField] private float destroyX = -12f; // Bord gauche de l'écran

    void Update()
    {
        // Speed is in units per second. Multiplying by deltaTime makes the movement follow the
        // frame time.
        transform.position += Vector3.left * foodData.speed * Time.deltaTime;
        if (transform.position.x < destroyX)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        Player player = other.GetComponent<Player>();
        // The scalers multiply what is already there: a weightScaler of 1.2 turns mass 1 into 1.2,
        // then 1.44 after a second food.
        player.rb.mass *= foodData.weightScaler;
        player.playerBody.localScale *= foodData.fatScaler;
        Likes_Manager.Instance.AddLikes(foodData.likes);
        // The bonus is read after the likes are added, so a food's new size multiplies the next
        // gain, not this one.
        Likes_Manager.Instance.UpdateBonus();
        player.IsPlayerStillHealthy();
        Destroy(gameObject);
    }
}
