using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The part of "look" that a level adds: the hint, the player's lane, row and shapes, whether a turn
/// is running, and the nearest walls ahead with their holes. Lanes are -1, 0, 1 from left to right.
/// Prints nothing outside a level.
/// </summary>
public static class LevelLook
{
    public static void Print()
    {
        var player = Object.FindObjectOfType<PlayerController>();
        if (!player)
            return;

        var hint = Object.FindObjectOfType<TutorialController>()?.GetComponentsInChildren<UnityEngine.UI.Image>().Select(i => i.name);
        if (hint != null && hint.Any())
            Console.WriteLine("Hint: " + string.Join(", ", hint));

        if (Object.FindObjectsOfType<RippleEffect>().Any(r => r.enabled))
            Console.WriteLine("Screen ripples");
        var position = player.transform.position;
        bool turning = Object.FindObjectsOfType<PlayerRotator>().Any(r => !r.IsRotationCompleted);
        Console.WriteLine($"Player: lane {Lane(position)}, row {Row(position)}, z {position.z:F0}{(turning ? ", turning" : "")}");
        foreach (var shape in Object.FindObjectsOfType<PlayerShapeGenerator>().OrderBy(s => s.transform.position.x))
            Console.WriteLine($"Shape {shape.name} in lane {Lane(shape.transform.position)}: {Cells(shape.transform.GetActiveChildrenRoundedLocalPosition())}");

        var fitAnimation = Object.FindObjectOfType<ObstacleFitAnimation>();
        if (!fitAnimation)
            return;
        var color = fitAnimation.GetComponentInChildren<Renderer>(true).sharedMaterial.color;
        var walls = Object.FindObjectsOfType<ShapeGenerator>().Where(w => !(w is PlayerShapeGenerator) && w.transform.position.z > position.z).ToList();
        float z = walls.Count > 0 ? walls.Min(w => w.transform.position.z) : 0;
        Console.WriteLine($"Walls {(color.g > color.r ? "green" : "red")}, " + (walls.Count > 0 ? $"next {z - position.z:F0} ahead:" : "none ahead"));
        // A wall's place in its parent is its lane and row: the parent's growing in (SpawnAnimation)
        // moves the walls' world x and y.
        foreach (var wall in walls.Where(w => w.transform.position.z == z).OrderByDescending(w => Row(w.transform.localPosition)).ThenBy(w => w.transform.localPosition.x))
        {
            var holes = MyGrid.GetGridPoints(1).Except(wall.transform.GetActiveChildrenRoundedLocalPosition()).ToList();
            if (holes.Count > 0)
                Console.WriteLine($"  lane {Lane(wall.transform.localPosition)}, row {Row(wall.transform.localPosition)}: holes {Cells(holes)}");
        }
    }

    public static int Lane(Vector3 position) => Mathf.RoundToInt(position.x / PlayerController.XMoveDistance);

    public static int Row(Vector3 position) => Mathf.RoundToInt(position.y / PlayerController.YMoveDistance);

    /// <summary>
    /// The 3x3 cells (-1..1) as rows from top to bottom, '#' where a cell is listed.
    /// </summary>
    private static string Cells(List<Vector2> cells)
    {
        return string.Join("/", new[] { 1, 0, -1 }.Select(y =>
            string.Concat(new[] { -1, 0, 1 }.Select(x => cells.Contains(new Vector2(x, y)) ? '#' : '.'))));
    }
}
