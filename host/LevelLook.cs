using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The part of "look" that a level adds: the player's lane, row and shape and the next wall's holes.
/// Prints nothing outside a level.
/// </summary>
public static class LevelLook
{
    public static void Print()
    {
        var player = Object.FindObjectOfType<PlayerController>();
        if (!player)
            return;

        var position = player.transform.position;
        Console.WriteLine($"Player: lane {Mathf.RoundToInt(position.x / PlayerController.XMoveDistance)}, row {Mathf.RoundToInt(position.y / PlayerController.YMoveDistance)}");

        foreach (var shape in Object.FindObjectsOfType<PlayerShapeGenerator>())
            Console.WriteLine("Shape: " + Cells(shape.transform.GetActiveChildrenRoundedLocalPosition()));

        var wall = Object.FindObjectsOfType<ObstacleGenerator>()
            .Where(w => w.transform.position.z > position.z)
            .OrderBy(w => w.transform.position.z).FirstOrDefault();
        if (wall)
            Console.WriteLine($"Next wall: {wall.transform.position.z - position.z:F0} ahead, holes " + Cells(wall.transform.GetInactiveChildrenLocalPosition().Select(c => c.Round()).ToList()));
    }

    /// <summary>
    /// The 3x3 cells (-1..1) as rows from top to bottom, '#' where a cell is listed.
    /// </summary>
    private static string Cells(List<Vector2> cells)
    {
        return string.Join("/", new[] { 1, 0, -1 }.Select(y =>
            string.Concat(new[] { -1, 0, 1 }.Select(x => cells.Contains(new Vector2(x, y)) ? '#' : '.'))));
    }
}
