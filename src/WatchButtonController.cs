/*
 * Allows at most three watch clicks per window. The first increment records the UTC time, and a
 * Start more than 23 hours later resets the count. At the limit the toggle is disabled and the
 * label is set to "Later".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ButtonToggle))]
public class WatchButtonController : MonoBehaviour
{
    [SerializeField]
    private Text label;
    private const string watchCountKey = "WatchCount";
    private const string savedTimeKey = "SavedTime";
    private const int maxWatchCount = 3;
    private static readonly TimeSpan oneDay = new TimeSpan(23, 0, 0);

    private ButtonToggle buttonToggle;

    private int WatchCount
    {
        get { return PlayerPrefs.GetInt(watchCountKey); }
        set { PlayerPrefs.SetInt(watchCountKey, value); }
    }

    private DateTime SavedTime
    {
        // With no saved time the default is now, so HasDayPassed is false. The value round-trips
        // through DateTime.ToString and Convert.ToDateTime, and both use the current culture.
        get { return Convert.ToDateTime(PlayerPrefs.GetString(savedTimeKey, DateTime.UtcNow.ToString())); }
        set { PlayerPrefs.SetString(savedTimeKey, value.ToString()); }
    }

    private bool HasDayPassed { get { return DateTime.UtcNow - SavedTime > oneDay; } }

    private void Start()
    {
        buttonToggle = GetComponent<ButtonToggle>();
        if (HasDayPassed)
        {
            WatchCount = 0;
            // The reset returns without disabling, so a full count from the previous window no
            // longer blocks the button.
            return;
        }

        if (WatchCount >= maxWatchCount)
        {
            Disable();
        }
    }

    public void IncrementWatchCount()
    {
        if (WatchCount == 0)
        {
            SavedTime = DateTime.UtcNow;
        }
        if (++WatchCount >= maxWatchCount)
        {
            Disable();
        }
    }

    private void Disable()
    {
        buttonToggle.Disable();
        label.text = "Later";
        label.GetComponent<TextLocalizer>().UpdateText();
    }
}
