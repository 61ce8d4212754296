using UnityEngine;

/// <summary>
/// An object that the player can pick up
/// </summary>
public interface ICollectable
{
    void Collect(Transform player);
}
