/*
 * Checks whether a collectable is within range of this object. If it is, each ICollectable on it
 * is told to collect toward this transform, and then the callback runs.
 */
using UnityEngine;
using System;

public class CollectablesPickup : MonoBehaviour
{
    static readonly Vector3 distanceThreshold = new Vector2(2, 2);
    // can pickup colletable if distance is less then threshold
    public void PickUp(Transform collectible, Action action)
    {
        // Each axis must be less than 2 apart; the y check reuses the x threshold, which is also
        // 2.
        if (Mathf.Abs(collectible.position.z - transform.position.z) < distanceThreshold.y)
            if (Mathf.Abs(transform.position.x - collectible.position.x) < distanceThreshold.x)
                if (Mathf.Abs(transform.position.y - collectible.position.y) < distanceThreshold.x)
                {
                    foreach (ICollectable c in collectible.GetComponents<ICollectable>())
                        c.Collect(transform);
                    action?.Invoke();
                }
    }
}
