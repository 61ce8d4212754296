using UnityEngine;

/// <summary>
/// Turns grid positions about the centre of the grid
/// </summary>
public static class Rotation
{
    /// <summary>
    /// The quarter turns, in degrees, that change a shape; 0 is left out.
    /// </summary>
    public static readonly float[] Angles = { 90, 180, 270 };

    /// <summary>
    /// Returns the position turned anticlockwise by angle degrees
    /// </summary>
    public static Vector2 Rotate(Vector2 position, float angle)
    {
        return Quaternion.AngleAxis(angle, Vector3.forward) * position;
    }
}
