using System;
using UnityEngine;

/// <summary>
/// This class takes a collectible out once the player has run past it
/// </summary>
public class ObjectDespawner : MonoBehaviour
{
    /// <summary>
    /// Beyond the 2 units within which a collectible is picked up.
    /// </summary>
    private const float lostDistance = 3;
    private Transform player;

    /// <summary>
    /// This event is triggered when the collectible is lost
    /// </summary>
    public event Action Despawned;

    private void Awake()
    {
        player = GameObject.FindWithTag("Player").transform;
    }

    private void Update()
    {
        if (player.position.z - transform.position.z > lostDistance)
        {
            gameObject.SetActive(false);
            OnDespawned();
        }
    }

    private void OnDespawned()
    {
        Despawned?.Invoke();
    }
}
