using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static PlayerController;


/// <summary>
/// This class is used to Generate/ create new random obstacles
/// </summary>
[RequireComponent(typeof(IShuffler))]
[RequireComponent(typeof(SpawnAnimation))]
public class ObstaclesController : MonoBehaviour
{
    [SerializeField]
    private Transform player;
    private IShuffler shuffler;
    private SpawnAnimation spawnAnimation;
    [SerializeField]
    private int positionOffset = 40;
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    /// <summary>
    /// The Event will be called when the Obstacle shape changes/ changed
    /// </summary>
    public event Action Visible;

    private void Start()
    {
        spawnAnimation = GetComponent<SpawnAnimation>();
        shuffler = GetComponent<IShuffler>();
        shuffler.Shuffle();
        GetComponent<ObstaclesVisibilityController>().NoLongerVisible += () => { StartCoroutine(Change()); };
        player.GetComponent<OriginReset>().OriginReseting += transform.Reset;
    }

    /// <summary>
    /// This method is used to change this Obstacle Shape
    /// </summary>
    private IEnumerator Change()
    {
        // Waits two frames so the generators and correctors that listen for NoLongerVisible have
        // run before the wall moves.
        yield return waitForEndOfFrame;
        yield return waitForEndOfFrame;
        shuffler.Shuffle();
        spawnAnimation.Animate();
        SetNewPosition();
        OnVisible();
    }

    /// <summary>
    /// This method is used to set new position to the GameObject
    /// </summary>
    private void SetNewPosition()
    {
        // Moves the wall positionOffset units ahead of the player and keeps its lane x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z + positionOffset);
    }

    /// <summary>
    /// This method triggers corresponding events when the obstacle Shape changes
    /// </summary>
    private void OnVisible()
    {
        Visible?.Invoke();
    }
}
