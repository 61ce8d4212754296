using System.Linq;
using UnityEngine;

/// <summary>
/// This class is used to create obstacle shapes
/// </summary>
public class ObstacleShapeGenerator : ObstacleGenerator
{
    [SerializeField]
    private TutorialController tutorial;


    /// <summary>
    /// This Method is used to create obstacle shapes
    /// </summary>
    public override void CreateShape()
    {
        // During the tap tutorial with two player shapes, the second shape is always used, so the
        // tutorial wall is predictable.
        var randomShapeIndex = tutorial && tutorial.IsTapTutorial && playerShapes.Count == 2 ? 1 : Random.Range(0, playerShapes.Count);
        var playerShape = playerShapes[randomShapeIndex];
        // The holes are the player shape's exact cells, so the wall fits that shape unchanged.
        var finalShape = gridPoints.Except(playerShape.GetActiveChildrenLocalPosition()).ToList();
        for (var i = 0; i < finalShape.Count; i++)
        {
            var child = transform.GetChild(i).gameObject;
            child.SetActive(true);
            child.transform.localPosition = finalShape[i];
        }
    }
}
