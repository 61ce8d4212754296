using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class makes the player's shape: which of its 3x3 cubes are active
/// </summary>
public class PlayerShapeGenerator : ShapeGenerator
{
    private const int minCubes = 3;
    private const int maxCubes = 7;

    /// <summary>
    /// This event is triggered when the shape is made or changed
    /// </summary>
    public event Action ShapeCreated;

    private void Awake()
    {
        // Spacing 1 gives the 9 cells, -1 to 1, where the obstacles leave their holes.
        gridPoints = MyGrid.GetGridPoints(1);
        AddChlidren();
        for (var i = 0; i < gridPoints.Count; i++)
        {
            transform.GetChild(i).localPosition = gridPoints[i];
        }
        CreateShape();
    }

    private void Start()
    {
        // The obstacles subscribe in Awake, so every one of them gets the first shape.
        OnShapeCreated();
        ObstaclesVisibilityController.Instance.NoLongerVisible += () => { StartCoroutine(ChangeShape()); };
    }

    /// <summary>
    /// Makes a new shape for the next wall once the last one is out of sight
    /// </summary>
    private IEnumerator ChangeShape()
    {
        // Every player shape changes in this frame and tells in the next, so an obstacle built from
        // several shapes never reads an old one.
        CreateShape();
        yield return null;
        OnShapeCreated();
    }

    /// <summary>
    /// Activates a random set of cubes
    /// </summary>
    public override void CreateShape()
    {
        ActivateCells(gridPoints.Shuffle().GetRange(0, UnityEngine.Random.Range(minCubes, maxCubes + 1)));
    }

    /// <summary>
    /// Activates the cubes on the given cells
    /// </summary>
    public void SetShape(List<Vector2> cells)
    {
        ActivateCells(cells);
        OnShapeCreated();
    }

    private void ActivateCells(List<Vector2> cells)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(cells.Contains(((Vector2)child.localPosition).Round()));
        }
    }

    private void OnShapeCreated()
    {
        ShapeCreated?.Invoke();
    }
}
