/*
 * Subtracts 50 from player health each time the player collides with this object.
 */
using UnityEngine;

public class ObstacleObj : MonoBehaviour
{
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameLogicManager.currentHealth -= 50;
        }
    }
}
