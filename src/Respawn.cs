using UnityEngine;

public class Respawn : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField] private Transform respawnPoint;
    // make a reference to the script that has the HealthBar decrease progress
    // respawn should determine the amount of damage here
    public HealthBar healthBar; 
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            player.transform.position = respawnPoint.transform.position;
            // Without syncing, physics would still see the old position until the next simulation
            // step.
            Physics.SyncTransforms();
            // Each fall costs 25 of the health bar's 100.
            healthBar.DecreaseProgress(25);
        }
    }
}
