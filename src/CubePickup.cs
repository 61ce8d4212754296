/*
 * Watches the single collectible cube: its spawner's Spawned event arms pickup, and Update runs
 * the range check each frame. A successful pickup disarms it and raises the static Collected
 * event.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(CollectablesPickup))]
public class CubePickup : MonoBehaviour
{
    bool canPickup;
    Transform collectiblecube;
    CollectablesPickup collectablesPickup;
    // invoked when cube is colleced
    public static event Action Collected;
    #region UNITY_FUNCTIONS
    void Awake()
    {
        // Collected is static, so clearing it here and in OnDestroy drops handlers left by any
        // earlier instance.
        Collected = null;
        collectiblecube = GameObject.FindWithTag("CollectibleCube").transform;
        // spawned subscription
        collectiblecube.GetComponent<CubeSpawner>().Spawned += () =>
        {
            canPickup = true;
        };
        collectablesPickup = GetComponent<CollectablesPickup>();
    }
    void OnDestroy()
    {
        Collected = null;
    }
    void Update()
    {
        if (canPickup)
        {
            collectablesPickup.PickUp(collectiblecube, OnCollected);
        }
    }
    #endregion
    void OnCollected()
    {
        canPickup = false;
        Action action = Collected;
        action?.Invoke();
    }
}
