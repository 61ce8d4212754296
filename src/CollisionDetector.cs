/*
 * Decides whether the player's shape passes through the approaching obstacle and raises Fit or
 * Hit. Each frame, once the first obstacle is within the z threshold, it runs the check a single
 * time. Each shape is checked against its matching obstacle, or against the single obstacle if
 * there is only one. The check runs again after the obstacles' parent controller raises Visible. A
 * shape fits only when it is aligned in x and y, rotation has finished, and its cubes fill exactly
 * the obstacle's empty cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
    [SerializeField] private List<Transform> obstacles;
    //Panels order should match obstacles
    [SerializeField] private List<Transform> shapes;

    /// <summary>
    /// Cell count of a full obstacle; the shape's active cubes plus the obstacle's active cubes
    /// must equal this.
    /// </summary>
    private const int ObstacleMaxChildren = 25;
    private PlayerRotator playerRotator;

    private const string _tag = "Player";

    private void Start()
    {
        playerRotator = GetComponent<PlayerRotator>();
        // The parent of the first obstacle must carry an ObstaclesController; its Visible event
        // re-arms the check for the next obstacle.
        obstacles[0].parent.GetComponent<ObstaclesController>().Visible += () => { DoCheck = true; };
    }

    public event Action Fit;
    public event Action Hit;
    [SerializeField] private float xyDistanceThreshold = 1f;
    private float zDistanceThreshold = 1f;
    private bool DoCheck = true;

    /// <summary>
    /// Searches the scene by tag on every access, so callers that use it often should cache the
    /// result.
    /// </summary>
    public static CollisionDetector Instance =>
        GameObject.FindWithTag(_tag).GetComponent<CollisionDetector>();


    private void Update()
    {
        if (DoCheck)
        {
            if (obstacles[0].position.z - transform.position.z < zDistanceThreshold)
            {
                // Cleared before scoring so the check runs only once per obstacle pass, not on
                // every frame while inside the threshold.
                DoCheck = false;
                int fitSum = 0;
                for (var i = 0; i < shapes.Count; i++)
                {
                    // With a single obstacle, every shape is compared against that same obstacle.
                    var obstacle = obstacles.Count == 1 ? obstacles[0] : obstacles[i];

                    if (AreAligned(obstacle, shapes[i]) && (DoesShapeFits(obstacle, shapes[i])))
                    {
                        fitSum += 1;
                    }
                    else
                    {
                        fitSum -= 1;
                    }
                }

                InterpretCollisionCheckResult(fitSum);
            }
        }
    }

    /// <summary>
    /// Each shape scores +1 if it fits and -1 if not. Two obstacles need both to fit (sum 2). Two
    /// shapes with one obstacle need exactly one to fit, e.g. +1 and -1 gives 0. Any other case
    /// needs a sum of 1.
    /// </summary>
    private void InterpretCollisionCheckResult(int fitSum)
    {
        if (obstacles.Count == 2)
        {
            if (fitSum == 2)
            {
                OnFit();
            }
            else
            {
                OnHit();
            }
        }
        else if (shapes.Count == 2)
        {
            if (fitSum == 0)
            {
                OnFit();
            }
            else
            {
                OnHit();
            }
        }
        else
        {
            if (fitSum == 1)
            {
                OnFit();
            }
            else
            {
                OnHit();
            }
        }
    }

    //Check if any cubes of shape intersects with cubes of obstacle when both are rounded
    private bool DoesShapeFits(Transform obstacle, Transform shape)
    {
        // While the rotator is still turning, the shape is treated as not fitting.
        if (playerRotator && !playerRotator.IsRotationCompleted)
        {
            return false;
        }

        var shapePos = shape.GetActiveChildrenLocalPosition();
        var obstaclePos = obstacle.transform.GetActiveChildrenLocalPosition();

        // For example, an obstacle with 20 active cubes needs exactly 5 shape cubes.
        if (shapePos.Count != ObstacleMaxChildren - obstaclePos.Count)
        {
            return false;
        }

        foreach (var spos in shapePos)
        {
            foreach (var opos in obstaclePos)
            {
                // Only the shape position is rounded; obstacle positions are compared exactly as
                // stored.
                if (spos.Round() == opos)
                {
                    return false;
                }
            }
        }

        return true;
    }

    //Check if shape and obstacle are parallel to each other with respect to position
    private bool AreAligned(Transform obstacle, Transform shape)
    {
        return Mathf.Abs(shape.position.x - obstacle.position.x) < xyDistanceThreshold && //Check along x
               Mathf.Abs(shape.position.y - obstacle.position.y) < xyDistanceThreshold; //Check along y
    }

    private void OnFit()
    {
        Fit?.Invoke();
    }

    private void OnHit()
    {
        Hit?.Invoke();
    }
}
