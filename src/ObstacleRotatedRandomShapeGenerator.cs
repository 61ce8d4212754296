using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This clas is used to create rotated random shape obstacles
/// </summary>
public class ObstacleRotatedRandomShapeGenerator : ObstacleGenerator, IRandomGenerator
{
    private int previousHolesCount = 8;
    public event Action ShapeCreated;

    /// <summary>
    /// This Method is used to create obstacle shapes
    /// </summary>
    public override void CreateShape()
    {
        var finalShape = gridPoints.Except(GetRandomHolesPositions()).ToList();
        for (var i = 0; i < finalShape.Count; i++)
        {
            var child = transform.GetChild(i).gameObject;
            child.SetActive(true);
            child.transform.localPosition = finalShape[i];
        }
        OnShapeCreated();
    }

    /// <summary>
    /// This method Returns the list of grid positions where shapes should not spawn
    /// </summary>
    /// <returns>
    /// list of grid positions
    /// </returns>
    private List<Vector2> GetRandomHolesPositions()
    {
        var positionsList = new List<Vector2>();
        var shuffledPoints = MyGrid.GetGridPoints(1).Shuffle();
        int holesCount;
        if (previousHolesCount == 9)
        {
            // The post-decrement and post-increment use the old value, so the count goes 8, 9, 8,
            // 9 and so on, starting from 8.
            holesCount = previousHolesCount--;
        }
        else
        {
            holesCount = previousHolesCount++;
        }
        for (var i = 0; i < holesCount; i++)
        {
            positionsList.Add(shuffledPoints[i]);
        }
        // Cells the player's rotated pieces cover are taken out of the hole list and stay solid.
        return positionsList.Except(GetRandomPlayerActiveChildrenRotatedPositions()).ToList();
    }

    /// <summary>
    /// This methods Gets the list of grid positions where player shapes box collider are present
    /// </summary>
    /// <returns>
    /// list of rotated grid positions
    /// </returns>
    private List<Vector2> GetRandomPlayerActiveChildrenRotatedPositions()
    {
        var positionsList = new List<Vector2>();
        var activeChildrenPositions = playerShapes[0].GetActiveChildrenLocalPosition();
        // The first active piece is always kept unrotated. One random piece is added for each
        // angle in Rotation.Angles.
        positionsList.Add(activeChildrenPositions[0].Round());
        foreach (var angle in Rotation.Angles)
        {
            var rand = UnityEngine.Random.Range(0, activeChildrenPositions.Count);
            var rotatedPosition = Rotation.Rotate(activeChildrenPositions[rand], angle).Round();
            positionsList.Add(rotatedPosition);
        }
        return positionsList;
    }

    /// <summary>
    /// Triggers ShapeCreated event
    /// </summary>
    private void OnShapeCreated()
    {
        ShapeCreated?.Invoke();
    }
}
