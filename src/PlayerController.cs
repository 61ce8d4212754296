using System;
using UnityEngine;

/// <summary>
/// This class runs the player forward and reads the swipes and taps
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Lanes and rows are one wall apart: walls are 5 cells wide and 5 cells tall.
    /// </summary>
    public const int XMoveDistance = 5;
    public const int YMoveDistance = 5;

    [SerializeField]
    private float startForwardSpeed = 12;
    [SerializeField]
    private float speedIncrement = 2;
    [SerializeField]
    private float sideSpeed = 40;
    /// <summary>
    /// 3 lanes, x -5 to 5; 2 lanes, x -5 to 0, when two shapes side by side take two lanes.
    /// </summary>
    [SerializeField]
    private int lanes = 3;
    /// <summary>
    /// Shown when a hit ends the run in Arcade.
    /// </summary>
    [SerializeField]
    private GameObject gameOverPanel;
    /// <summary>
    /// Its hint and its fixed walls end at the first fit.
    /// </summary>
    [SerializeField]
    private TutorialController tutorial;

    /// <summary>
    /// The share of the screen height that a press must move to be a swipe.
    /// </summary>
    private const float swipeThreshold = 0.05f;
    private int lane = 1;
    private int row;
    private int rows = 1;
    /// <summary>
    /// Null while paused, so a press begun under the pause panel is not read after Resume.
    /// </summary>
    private Vector3? pressPosition;
    /// <summary>
    /// The tap hint's circle, found only while the tap tutorial shows it; each tap closes it in.
    /// </summary>
    private FadeAnimation tapCircle;

    /// <summary>
    /// This event is triggered by a tap
    /// </summary>
    public event Action Click;

    public float SpeedIncrement => speedIncrement;
    public float StartForwardSpeed => startForwardSpeed;
    public float ForwardSpeed { get; set; }

    private void Awake()
    {
        ForwardSpeed = startForwardSpeed;
    }

    private void Start()
    {
        // Walls stand in two rows when there are more than the three of one row.
        rows = GameObject.FindWithTag("Obstacles").transform.childCount > 3 ? 2 : 1;
        var collisionDetector = GetComponent<CollisionDetector>();
        if (tutorial)
        {
            collisionDetector.Fit += EndTutorial;
            tapCircle = tutorial.GetComponentInChildren<FadeAnimation>();
            if (tapCircle)
            {
                Click += tapCircle.PlayReverse;
            }
        }
        if (DataHelper.GameMode == GameMode.Arcade)
        {
            collisionDetector.Hit += EndRun;
        }
    }

    private void Update()
    {
        ReadInput();
        var position = transform.position;
        var step = sideSpeed * Time.deltaTime;
        position.x += Mathf.Clamp((lane - 1) * XMoveDistance - position.x, -step, step);
        position.y += Mathf.Clamp(row * YMoveDistance - position.y, -step, step);
        position.z += ForwardSpeed * Time.deltaTime;
        transform.position = position;
    }

    /// <summary>
    /// A press that moves far enough is a swipe in its main direction; any other press is a tap
    /// </summary>
    private void ReadInput()
    {
        if (Time.timeScale == 0)
        {
            pressPosition = null;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            pressPosition = Input.mousePosition;
        }
        if (pressPosition == null || !Input.GetMouseButtonUp(0))
        {
            return;
        }
        var move = Input.mousePosition - pressPosition.Value;
        if (move.magnitude < swipeThreshold * Screen.height)
        {
            OnClick();
        }
        else if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
        {
            lane = Mathf.Clamp(lane + (move.x > 0 ? 1 : -1), 0, lanes - 1);
        }
        else
        {
            row = Mathf.Clamp(row + (move.y > 0 ? 1 : -1), 0, rows - 1);
        }
    }

    /// <summary>
    /// In Arcade the first hit stops the player and may show an interstitial; in Classic the run goes on
    /// </summary>
    private void EndRun()
    {
        enabled = false;
        gameOverPanel.SetActive(true);
        FindObjectOfType<InterstitialAdController>().ShowAd();
    }

    private void EndTutorial()
    {
        GetComponent<CollisionDetector>().Fit -= EndTutorial;
        if (tapCircle)
        {
            Click -= tapCircle.PlayReverse;
        }
        tutorial.IsSwipeTutorial = tutorial.IsSwipeUpTutorial = tutorial.IsTapTutorial = false;
    }

    private void OnClick()
    {
        Click?.Invoke();
    }
}
