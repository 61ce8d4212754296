using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level button of LevelSelect: locked until the level before it is won, and on click it loads
/// the scene "Level" + level. Level 1 is always unlocked; winning level n saves
/// PlayerPrefs "LevelUnlocked" + (n + 1) = 1.
/// </summary>
[RequireComponent(typeof(Button))]
public class LevelSelectButtonController : MonoBehaviour
{
    [SerializeField]
    private int level = 1;

    [SerializeField]
    private SceneTransition sceneTransition;

    public const string UnlockedKey = "LevelUnlocked";

    /// <summary>
    /// Read in a level scene: false after the last level.
    /// </summary>
    public static bool IsNextLevelUnlocked
    {
        get
        {
            int next = DataHelper.LevelIndex + 1;
            return next <= DataHelper.NumberOfLevels && IsUnlocked(next);
        }
    }

    private static bool IsUnlocked(int level)
    {
        return level == 1 || PlayerPrefs.GetInt(UnlockedKey + level) == 1;
    }

    private void Start()
    {
        var button = GetComponent<Button>();
        button.interactable = IsUnlocked(level);
        button.onClick.AddListener(() =>
        {
            AudioController.Instance.PlaySound("Select");
            sceneTransition.FadeOut("Level" + level);
        });
    }
}
