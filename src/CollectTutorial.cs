/*
 * Shows a text hint once, on the first pickup collected in level 1 of Classic mode. Start
 * subscribes to the static CubePickup.Collected event only when the hint is armed; the first
 * collection unsubscribes, shows the text for four seconds, then stores 0 so later runs skip it.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class CollectTutorial : MonoBehaviour
{
    private const string tutorialKey = "Tutorial";
    private const float tutorialTime = 3;

    private bool showTutorial;
    private Text text;

    public static float TutorialTime
    {
        get
        {
            return tutorialTime;
        }
    }
    
    public bool ShowTutorial
    {
        get
        {
            return showTutorial;
        }
    }

    private void Awake()
    {
        // The hint only applies to level 1 of Classic mode. Elsewhere showTutorial stays false.
        if (DataHelper.GameMode != GameMode.Classic || DataHelper.LevelIndex != 1)
        {
            return;
        }

        // An unset key reads as 1, so the hint stays armed until the coroutine has stored 0.
        showTutorial = PlayerPrefs.GetInt(tutorialKey, 1) == 1 ? true : false;
    }
    
    private void Start()
    {
        if (showTutorial)
        {
            text = GetComponent<Text>();
            CubePickup.Collected += OnCollected;
        }
    }
    
    private void OnCollected()
    {
        StartCoroutine(ShowCollectTutorial());
        CubePickup.Collected -= OnCollected;
    }

    private IEnumerator ShowCollectTutorial()
    {
        text.enabled = true;
        yield return new WaitForSeconds(4);
        text.enabled = false;
        PlayerPrefs.SetInt(tutorialKey, 0);
    }
}
