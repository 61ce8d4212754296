using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// This class is used to update the obstacle when the other random shape obstacle fits
/// </summary>
public class RandomObstacleShapeCorrector : MonoBehaviour
{
    [SerializeField]
    private Transform otherRandomObstacle;
    private List<Vector2> gridPoints;
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    private void Awake()
    {
        gridPoints = MyGrid.GetGridPoints(1);
        GetComponent<IRandomGenerator>().ShapeCreated += () => { StartCoroutine(CorrectShape()); };
    }

    /// <summary>
    /// This method corrects the obstacle shape
    /// </summary>
    private IEnumerator CorrectShape()
    {
        // Waits for the other random obstacle to finish its own CreateShape in this frame.
        yield return waitForEndOfFrame;
        // Takes the first cell that is empty on both walls and fills it here, so the two walls
        // differ there. A cell already filled here would hold two cubes and the wall could not fit.
        var otherRandomObstacleInactivePosition = gridPoints.Except(GetValidPoints(otherRandomObstacle)).Except(GetValidPoints(transform)).ToList();
        var myInactiveChild = GetInactiveChild(transform);
        // Nothing is changed when every child is already active or no such cell is left.
        if (myInactiveChild && otherRandomObstacleInactivePosition.Count > 0)
        {
            myInactiveChild.transform.localPosition = otherRandomObstacleInactivePosition[0];
            myInactiveChild.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the list of grid Points where shapes are present
    /// </summary>
    /// <param name="parent">Parent of all the shape GameObjects</param>
    /// <return> The list of gridPoints where the gameObjects exists</return>
    private List<Vector2> GetValidPoints(Transform parent)
    {
        var points = new List<Vector2>();
        var childrenCount = parent.childCount;

        for (var i = 0; i < childrenCount; i++)
        {
            var child = parent.GetChild(i);
            if (IsPositionValid(child.localPosition) && child.gameObject.activeSelf)
            {
                points.Add(child.localPosition);
            }
        }
        return points;
    }

    /// <summary>
    /// Gets the inactive gameobject
    /// </summary>
    /// <param name="parent">The parent of every shapes</param>
    /// <returns>inactive gameobject(that is to be spawned)</returns>
    private GameObject GetInactiveChild(Transform parent)
    {
        GameObject childGo = null;
        var childrenCount = parent.childCount;
        for (var i = 0; i < childrenCount; i++)
        {
            var go = parent.GetChild(i).gameObject;
            if (!parent.GetChild(i).gameObject.activeSelf)
            {
                childGo = go;
                break;
            }
        }
        return childGo;
    }

    /// <summary>
    /// Checks the position of the obstacle and returns whether it is valid or not
    /// </summary>
    /// <param name="position">The position of the obstacle as input</param>
    /// <returns>Whether position is valid or not.</returns>
    private bool IsPositionValid(Vector3 position)
    {
        // Only the central -1 to 1 block counts, matching the spacing 1 grid.
        return position.x <= 1 && position.x >= -1 && position.y <= 1 && position.y >= -1;
    }
}
