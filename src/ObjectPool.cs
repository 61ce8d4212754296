using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses the copies of a prefab that are no longer active
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// Returns an inactive copy of the prefab, or a new copy, made active at the position
    /// </summary>
    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        List<GameObject> copies;
        if (!pool.TryGetValue(prefab, out copies))
        {
            copies = new List<GameObject>();
            pool.Add(prefab, copies);
        }
        var copy = copies.Find(c => !c.activeSelf);
        if (!copy)
        {
            copy = Object.Instantiate(prefab);
            copies.Add(copy);
        }
        copy.transform.position = position;
        copy.SetActive(true);
        return copy;
    }

    /// <summary>
    /// Forgets every copy: they go with the scene that is left
    /// </summary>
    public static void Reset()
    {
        pool.Clear();
    }
}
