/*
 * Raises the player's forward speed slightly each time the obstacles become visible, until it
 * reaches a cap.
 */
using UnityEngine;

public class PlayerArcade : MonoBehaviour
{
    private const int maxLevel = 5;
    private const int maxObstacles = 30;
    
    private float maxSpeed;

    private float speedIncrement;
    private float mForwardSpeed;

    private void Start()
    {
        PlayerController playerController = GetComponent<PlayerController>();
        // The cap is five increments above the start speed. Each step is 1/30 of an increment, so
        // about 150 Visible events reach it. For example, an increment of 2 and a start of 10 give
        // a cap of 20.
        maxSpeed = (maxLevel * playerController.SpeedIncrement) + playerController.StartForwardSpeed;
        speedIncrement = playerController.SpeedIncrement / maxObstacles;
        mForwardSpeed = playerController.StartForwardSpeed;


        GameObject.FindWithTag("Obstacles").GetComponent<ObstaclesController>().Visible += delegate
        {
            // Only this component's own additions count toward the cap; other changes to
            // ForwardSpeed are not tracked.
            if (mForwardSpeed >= maxSpeed)
                return;

            mForwardSpeed += speedIncrement;
            playerController.ForwardSpeed += speedIncrement;
        };
    }
}
