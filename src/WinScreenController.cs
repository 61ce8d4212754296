using UnityEngine;

/// <summary>
/// This class counts the collected cubes and ends the level when the progress bar is full
/// </summary>
public class WinScreenController : MonoBehaviour
{
    [SerializeField]
    private GameObject winPanel;
    [SerializeField]
    private WinEffectController winEffect;

    /// <summary>
    /// The progress bar has five elements.
    /// </summary>
    private const int maxCollectables = 5;

    public static WinScreenController Instance { get; private set; }

    public int NumberOfCollectables { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // CubePickup clears its event in Awake, so this subscribes in Start.
        CubePickup.Collected += OnCollected;
    }

    private void OnCollected()
    {
        NumberOfCollectables++;
        if (NumberOfCollectables == maxCollectables)
        {
            CompleteLevel();
        }
    }

    private void CompleteLevel()
    {
        // Walls are turned off as they pass instead of coming round again.
        ObstaclesVisibilityController.Instance.IsLevelCompleted = true;
        // LevelSelectButtonController unlocks level n when its key + n is 1.
        PlayerPrefs.SetInt(LevelSelectButtonController.UnlockedKey + (DataHelper.LevelIndex + 1), 1);
        var effect = Instantiate(winEffect);
        effect.gameObject.SetActive(true);
        effect.Follow(CollisionDetector.Instance.transform);
        winPanel.SetActive(true);
    }
}
