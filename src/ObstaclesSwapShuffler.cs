using System.Collections.Generic;
using UnityEngine;
using static PlayerController;

/// <summary>
/// This class is used to shuffle already generated obstacles
/// </summary>
public class ObstaclesSwapShuffler : MonoBehaviour, IShuffler
{
    [SerializeField]
    private List<Transform> obstacles;
    private static readonly List<Vector2> obstaclesPossibleXPos = new List<Vector2>
    {
     new Vector2(XMoveDistance, 0), Vector2.zero,new Vector2(-XMoveDistance, 0)
    };
    private static readonly List<Vector2> obstaclesPossiblePos = new List<Vector2>
    {
    //1st
    new Vector2(XMoveDistance, 0), Vector2.zero, new Vector2(-XMoveDistance, 0),
    //2nd
    new Vector2(0, YMoveDistance), new Vector2(XMoveDistance, YMoveDistance), new Vector2(-XMoveDistance, YMoveDistance)
    };
    [SerializeField]
    private TutorialController tutorial;


    /// <summary>
    /// This method calls the tutorial shuffle method/ regular shuffle method as the default shuffle method
    /// </summary>
    public void Shuffle()
    {
        if (tutorial.IsTapTutorial)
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
        var xPositions = obstacles.Count == 3 ? obstaclesPossibleXPos : obstaclesPossiblePos;
        for (var i = 0; i < obstacles.Count; i++)
        {
            obstacles[i].position = new Vector3(xPositions[i].x, xPositions[i].y, transform.position.z);
        }
    }

    /// <summary>
    /// This method is used to shuffle the obstacles regularly
    /// </summary>
    private void RegularShuffle()
    {
        var xPositions = obstacles.Count == 3 ? obstaclesPossibleXPos.Shuffle() : obstaclesPossiblePos.Shuffle();
        // LastElement and Extract appear to remove the entries they return, so later obstacles get
        // lanes not yet used.
        var randomPos = xPositions.LastElement();
        obstacles[0].position = new Vector3(randomPos.x, randomPos.y, transform.position.z);

        // The second obstacle always sits next to the first in the same row. A centre first
        // obstacle gets a random side, and a side first obstacle gets the centre.
        if (randomPos.x == 0)
        {
            var rand = UnityEngine.Random.Range(0, 2) == 0 ? XMoveDistance : -XMoveDistance;
            Vector2 position1 = xPositions.Extract(v => v == new Vector2(rand, randomPos.y));
            obstacles[1].position = new Vector3(position1.x, position1.y, transform.position.z);
        }
        else
        {
            Vector2 position2 = xPositions.Extract(v => v == new Vector2(0, randomPos.y));
            obstacles[1].position = new Vector3(position2.x, position2.y, transform.position.z);
        }
        for (var i = 2; i < obstacles.Count; i++)
        {
            var pos = xPositions.LastElement();
            obstacles[i].position = new Vector3(pos.x, pos.y, transform.position.z);
        }
    }
}
