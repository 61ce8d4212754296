using System.Collections.Generic;
using UnityEngine;
using static PlayerController;

/// <summary>
/// This class is used to Shuffle/arrange already generated obstacle shapes
/// </summary>
public class ObstaclesMainShuffler : MonoBehaviour, IShuffler
{
    [SerializeField]
    private List<Transform> obstacles;
    private static readonly List<Vector2> possibleXPositions = new List<Vector2>
    {
     new Vector2(-XMoveDistance, 0), Vector2.zero, new Vector2(XMoveDistance, 0),
    };
    private static readonly List<Vector2> possibleXYPositions = new List<Vector2>
    {
     new Vector2(0, YMoveDistance),new Vector2(-XMoveDistance,YMoveDistance),new Vector2(XMoveDistance,YMoveDistance),
     new Vector2(-XMoveDistance, 0), Vector2.zero, new Vector2(XMoveDistance, 0),
    };
    [SerializeField]
    private TutorialController tutorial;
    /// <summary>
    /// This method calls the tutorial shuffle method/ regular shuffle method as the default shuffle method
    /// </summary>
    public void Shuffle()
    {
        if (tutorial.IsSwipeTutorial || tutorial.IsSwipeUpTutorial || tutorial.IsTapTutorial)
        {
            TutorialShuffle();
        }
        else
        {
            RegularShuffle();
        }
    }

    /// <summary>
    /// This method is used to shuffle obstacles when tutorial is active
    /// </summary>
    private void TutorialShuffle()
    {
        // Three obstacles use the single row of x lanes. Any other count uses six lanes across two
        // rows, so obstacles.Count must not exceed 6.
        var possiblePositions = obstacles.Count == 3 ? possibleXPositions : possibleXYPositions;
        if (tutorial.IsTapTutorial)
        {
            // The first obstacle is centred in the tap tutorial. The tutorial column obstacle
            // takes lane 0 so that no two obstacles share a lane.
            obstacles[0].position = new Vector3(0, 0, transform.position.z);
            int tutorialColumn = possiblePositions.Count == 3 ? 1 : 4;
            for (var i = 1; i < obstacles.Count; i++)
            {
                if (i == tutorialColumn)
                {
                    //Moves the obstacle of the tutorial column to the first possible position
                    obstacles[i].position = new Vector3(possiblePositions[0].x, possiblePositions[0].y, transform.position.z);
                }
                else
                {
                    obstacles[i].position = new Vector3(possiblePositions[i].x, possiblePositions[i].y, transform.position.z);
                }
            }
        }
        else
        {
            for (var i = 0; i < obstacles.Count; i++)
            {
                obstacles[i].position = new Vector3(possiblePositions[i].x, possiblePositions[i].y, transform.position.z);
            }
        }

    }

    /// <summary>
    /// This method is used to shuffle the obstacles regularly
    /// </summary>
    private void RegularShuffle()
    {
        // Each obstacle gets a distinct shuffled lane. This relies on Shuffle returning the lanes
        // in a new order.
        var xPositions = obstacles.Count == 3 ? possibleXPositions.Shuffle() : possibleXYPositions.Shuffle();
        for (var i = 0; i < obstacles.Count; i++)
        {
            obstacles[i].position = new Vector3(xPositions[i].x, xPositions[i].y, transform.position.z);
        }
    }

}
