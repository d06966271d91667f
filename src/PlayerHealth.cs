/*
 * Turns hits on the player into damage. Trigger tags BulletEnemy_D1 to BulletEnemy_D90 take away
 * the number in the tag, EMP_Enemy takes away 1, and a solid collision with Enemy takes away 90.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    private Player player;
    // Start is called before the first frame update
    void Start()
    {
        // Found on the same object, so this script must sit beside Player.
        player = GetComponent<Player>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BulletEnemy_D1")
        {
            player.DownHealthPlayer(1);
        }
        else if (other.gameObject.tag == "BulletEnemy_D10")
        {
            player.DownHealthPlayer(10);
        }
        else if (other.gameObject.tag == "BulletEnemy_D20")
        {
            player.DownHealthPlayer(20);
        }
        else if (other.gameObject.tag == "BulletEnemy_D30")
        {
            player.DownHealthPlayer(30);
        }
        else if (other.gameObject.tag == "BulletEnemy_D60")
        {
            player.DownHealthPlayer(60);
        }
        else if (other.gameObject.tag == "BulletEnemy_D90")
        {
            player.DownHealthPlayer(90);
        }
        else if (other.gameObject.tag == "EMP_Enemy")
        {
            player.DownHealthPlayer(1);
        }
    }
    /// <summary>
    /// Enemy hits arrive as physical collisions, not triggers, so enemies need a non-trigger
    /// collider to cause this damage.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            player.DownHealthPlayer(90);
        }
    }
}
