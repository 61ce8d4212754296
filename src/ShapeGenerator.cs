using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a base class for the shapes made of cubes on a grid: the player's and the obstacles'.
/// </summary>
public abstract class ShapeGenerator : MonoBehaviour
{
    protected List<Vector2> gridPoints;

    /// <summary>
    /// Copies the first child cube until there is one cube for each grid point
    /// </summary>
    protected void AddChlidren()
    {
        var cube = transform.GetChild(0).gameObject;
        while (transform.childCount < gridPoints.Count)
        {
            Instantiate(cube, transform);
        }
    }

    /// <summary>
    /// This Method creates the shape
    /// </summary>
    public abstract void CreateShape();
}
