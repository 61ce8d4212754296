using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;




/// <summary>
/// This class is used to create grid based patterned obstacles 
/// </summary>
public class ObstacleRandomShapeGenerator : ObstacleGenerator, IRandomGenerator
{
    private int activeChildCount;
    private int holesCount;

    public event Action ShapeCreated;

    private int ActiveChildCount
    {
        get
        {
            // Alternates 1, 2, 1, 2 on each read. It is read inside a loop condition, so it
            // changes every iteration.
            if (activeChildCount == 1)
            {
                activeChildCount = 2;
            }
            else
            {
                activeChildCount = 1;
            }
            return activeChildCount;
        }
    }
    private int HolesCount
    {
        get
        {
            // Resets to player count plus 5 and then climbs by one per call up to 9. With 2 player
            // shapes it gives 8, 9, 8, 9 and so on. Its value must not exceed the 9 cells of the
            // spacing 1 grid.
            if (holesCount == 9 || holesCount == 0)
            {
                holesCount = playerShapes.Count + 5;
            }
            if (holesCount < 9)
            {
                holesCount++;
            }
            return holesCount;

        }
    }

    /// <summary>
    /// This Method Creates the obstacle shape 
    /// </summary>
    public override void CreateShape()
    {
        // The child at index i takes the i-th remaining point. The object needs at least as many
        // children as there are solid points.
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
        // HolesCount is read on every check, so each read moves its counter. The loop bound is not
        // a fixed number.
        for (var i = 0; i < HolesCount; i++)
        {
            positionsList.Add(shuffledPoints[i]);
        }
        // Cells the player's pieces occupy are taken out of the hole list, so those cells stay
        // solid.
        positionsList = positionsList.Except(GetRandomPlayerActiveChildrenPositions()).ToList();
        return positionsList;
    }

    /// <summary>
    /// This methods Gets the list of grid positions where player shapes box collider are present
    /// </summary>
    /// <returns>
    /// list of grid positions
    /// </returns>
    private List<Vector2> GetRandomPlayerActiveChildrenPositions()
    {
        var positionsList = new List<Vector2>();
        for (var i = 0; i < playerShapes.Count; i++)
        {
            var activeChildrenPosition = playerShapes[i].GetActiveChildrenLocalPosition().Shuffle();
            // The ActiveChildCount getter flips on every read, so the bound changes between
            // iterations.
            for (var j = 0; j < ActiveChildCount; j++)
            {
                positionsList.Add(activeChildrenPosition[j]);
            }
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
