using System.Linq;
using UnityEngine;


/// <summary>
/// This class is used to create rotated obstacle shapes
/// </summary>
public class ObstacleRotatedShapeGenerator : ObstacleGenerator
{
    /// <summary>
    /// This Method is used to create obstacle shapes
    /// </summary>
    public override void CreateShape()
    {
        // Holes match the player's shape turned by one random angle. Rounding the rotated
        // positions lets Except match them to grid points exactly.
        var angle = Rotation.Angles[UnityEngine.Random.Range(0, Rotation.Angles.Length)];
        var children = playerShapes[0].GetActiveChildrenLocalPosition();
        var rotatedGridPositions = new System.Collections.Generic.List<Vector2>();
        foreach (var child in children)
        {
            rotatedGridPositions.Add(Rotation.Rotate(child, angle).Round());
        }

        var points = gridPoints.Except(rotatedGridPositions).ToList();
        for (var i = 0; i < points.Count; i++)
        {
            var child = transform.GetChild(i).gameObject;
            child.SetActive(true);
            child.transform.localPosition = points[i];
        }

    }
}
