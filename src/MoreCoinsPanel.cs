using UnityEngine;

/// <summary>
/// The panel of ways to earn coins (a video, the store, social buttons). Rewards are added at once
/// with the coins sound.
/// </summary>
public class MoreCoinsPanel : MonoBehaviour
{
    [SerializeField]
    private CoinController coinController;

    public void AddCoinsWithoutDelay(int coins)
    {
        AudioController.Instance.PlaySound("Coins");
        coinController.AddCoins(coins);
    }
}
