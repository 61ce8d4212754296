using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This class changes the player's shape on a tap into the holes of a random obstacle, which is
/// built so that the shape before the change does not fit.
/// </summary>
[RequireComponent(typeof(PlayerShapeGenerator))]
public class PlayerShapeChanger : MonoBehaviour, ICorrector
{
    /// <summary>
    /// The random obstacle that this shape must fit
    /// </summary>
    [SerializeField]
    private Transform obstacle;
    private PlayerShapeGenerator shapeGenerator;
    private PlayerRotator playerRotator;
    private List<Vector2> gridPoints;
    private bool isCorrected;

    /// <summary>
    /// This event is triggered when the shape has been changed to fit; the obstacles rebuild on it
    /// </summary>
    public event Action ShapeCorrected;

    private void Start()
    {
        gridPoints = MyGrid.GetGridPoints(1);
        shapeGenerator = GetComponent<PlayerShapeGenerator>();
        playerRotator = GetComponentInParent<PlayerRotator>();
        obstacle.GetComponent<IRandomGenerator>().ShapeCreated += () => { isCorrected = false; };
        GetComponentInParent<PlayerController>().Click += ChangeShape;
        // Walls passed without a change are rebuilt as well, or they would change in sight at the next tap.
        ObstaclesVisibilityController.Instance.NoLongerVisible += () => { if (!isCorrected) OnShapeCorrected(); };
        // The first obstacles are built against the starting shape.
        OnShapeCorrected();
    }

    /// <summary>
    /// Changes the shape into the obstacle's holes, once for each obstacle
    /// </summary>
    private void ChangeShape()
    {
        if (isCorrected)
        {
            return;
        }
        isCorrected = true;
        // With a rotator the shape is the holes turned back by a random angle of Rotation.Angles
        // (90, 180 or 270), so it needs turning to fit unless it looks the same turned.
        var angle = playerRotator ? Rotation.Angles[UnityEngine.Random.Range(0, Rotation.Angles.Length)] : 0;
        var holes = gridPoints.Except(obstacle.GetActiveChildrenRoundedLocalPosition()).ToList();
        shapeGenerator.SetShape(gridPoints.Where(cell => holes.Contains(Rotation.Rotate(cell, angle).Round())).ToList());
        OnShapeCorrected();
    }

    private void OnShapeCorrected()
    {
        ShapeCorrected?.Invoke();
    }
}
