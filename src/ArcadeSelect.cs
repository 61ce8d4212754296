using UnityEngine;

/// <summary>
/// The mode buttons of ArcadeSelect. A mode's scene is "Arcade" + (mode + 1), so its digits give
/// DataHelper.LevelIndex 1 to 4.
/// </summary>
public class ArcadeSelect : MonoBehaviour
{
    [SerializeField]
    private SceneTransition sceneTransition;

    /// <summary>
    /// The mode last started; Score and the leaderboards read it.
    /// </summary>
    public static PlayMode PlayMode { get; private set; }

    [EnumAction(typeof(PlayMode))]
    public void Play(int mode)
    {
        AudioController.Instance.PlaySound("Select");
        PlayMode = (PlayMode)mode;
        sceneTransition.FadeOut("Arcade" + (mode + 1));
    }
}
