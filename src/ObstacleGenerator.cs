using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a base class for obstacle shape generators.
/// </summary>
public abstract class ObstacleGenerator : ShapeGenerator
{
    [SerializeField]
    protected List<Transform> playerShapes;
    private bool isVisibile;

    protected void Awake()
    {
        // Spacing 2 gives the full obstacle grid. Holes are picked from the spacing 1 grid, which
        // is the player's area.
        gridPoints = MyGrid.GetGridPoints(2);
        AddChlidren();
        GetComponentInParent<ObstaclesVisibilityController>().NoLongerVisible += () => { isVisibile = false; };
        Subscribe();
    }

    /// <summary>
    /// Subscribes to the events that triggers this obstacle shape creation
    /// </summary>
    private void Subscribe()
    {
        // Only the last player shape's corrector is kept. Without any corrector, the first player
        // shape's ShapeCreated event drives regeneration.
        ICorrector correctable = null;
        foreach (var playerShape in playerShapes)
        {
            correctable = playerShape.GetComponent<ICorrector>();
        }
        if (correctable != null)
        {
            correctable.ShapeCorrected += () => { StartCoroutine(HideChildrenAndCreateShape()); };
        }
        else
        {
            playerShapes[0].GetComponent<PlayerShapeGenerator>().ShapeCreated += () => { StartCoroutine(HideChildrenAndCreateShape()); };
        }
    }

    /// <summary>
    /// Waits till the obstacle is no longer visible and then creates it
    /// </summary>
    private IEnumerator HideChildrenAndCreateShape()
    {
        // Rebuilding waits until the wall has passed out of view, so a wall the player can see
        // never changes shape.
        while (isVisibile)
        {
            yield return null;
        }
        transform.HideChildren();
        CreateShape();
        isVisibile = true;
    }
}
