/*
 * Shows a rate prompt between levels until it has been dismissed three times or the player has
 * rated. Next slides to the prompt page after level 2 while the stored count is under 3, and
 * otherwise goes straight to the next level. Rate and Close each log a rate_us analytics event and
 * update the count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class RateController : MonoBehaviour
{
    [SerializeField]
    private MainNavigator navigator;

    [SerializeField]
    private PageSlideTrigger pageSlideTrigger;

    [SerializeField]
    private PanelAnimation panelAnimation;
    
    [SerializeField]
    private ButtonToggle button;

    [SerializeField]
    private GameObject thankYouText;

    [SerializeField]
    private GameObject rateUsText;

    private const string rateKey = "Rate";

    private bool showRateUs;

    private int rateMsgCount;
    
    private void Start()
    {
        rateMsgCount = PlayerPrefs.GetInt(rateKey);
        showRateUs = rateMsgCount < 3 ? true : false;
    }
    
    public void Next()
    {
        if (showRateUs && DataHelper.LevelIndex > 2)
        {        
                pageSlideTrigger.ChangePage((int)ScrollDirection.Right);
        }
        else
        {
            navigator.NextLevel();
        }
    }

    public void Rate()
    {
        string evt = "rate_us";
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "didRate", true },
        };
        
        AnalyticsEvent.Custom(evt, param);
        
        // Storing 4, above the limit of 3, keeps showRateUs false the next time Start reads it.
        rateMsgCount = 4;
        PlayerPrefs.SetInt(rateKey, rateMsgCount);

        Application.OpenURL("market://details?id=com.Dalteno.FitorHit");
        
        thankYouText.SetActive(true);
        rateUsText.SetActive(false);
        button.Disable();
    }

    public void Close()
    {

        string evt = "rate_us";
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "didRate", false },

        };
        
        AnalyticsEvent.Custom(evt, param);
        
        // Each dismissal adds one to the stored count, so starting from 0 the third Close ends the
        // prompt; the next level loads once the panel has finished closing.
        PlayerPrefs.SetInt(rateKey, rateMsgCount + 1);
   
        panelAnimation.Disable();
        panelAnimation.AnimationCompleted += navigator.NextLevel;
    }
}
