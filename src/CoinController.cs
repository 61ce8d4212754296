using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the player's coins in PlayerPrefs and shows the count on this object's Text.
/// </summary>
[RequireComponent(typeof(Text))]
public class CoinController : MonoBehaviour
{
    private const string coinsKey = "Coins";

    public static int CoinCount
    {
        get { return PlayerPrefs.GetInt(coinsKey); }
        set { PlayerPrefs.SetInt(coinsKey, value); }
    }

    private void OnEnable()
    {
        ShowCount();
    }

    public void AddCoins(int coins)
    {
        CoinCount += coins;
        ShowCount();
    }

    private void ShowCount()
    {
        GetComponent<Text>().text = CoinCount.ToString();
    }
}
