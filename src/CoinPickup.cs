/*
 * Lets the player collect coins: the spawner's Spawned event hands over the latest coin, and each
 * frame while that coin is active the range check runs and, on success, adds one coin.
 */
using UnityEngine;

[RequireComponent(typeof(CollectablesPickup))]
public class CoinPickup : MonoBehaviour
{
    [SerializeField] CoinController coinController;
    bool canPickupCoin;
    Transform coin;
    CollectablesPickup collectablesPickup;
    #region UNITY_FUNCTIONS
    void Awake()
    {
        CoinSpawner coinSpawner = GameObject.FindWithTag("Spawner").GetComponent<CoinSpawner>();
        // spawned subscription
        coinSpawner.Spawned += (Transform c)
        =>
        {
            // Only the most recent coin is tracked; a newer spawn replaces it.
            coin = c;
            canPickupCoin = true;
        };
        collectablesPickup = GetComponent<CollectablesPickup>();
    }
    void Update()
    {
        if (canPickupCoin && coin.gameObject.activeSelf)
        {
            collectablesPickup.PickUp(coin, ()
            =>
            {
                // pickup coin
                coinController.AddCoins(1);
            });
        }
    }
    #endregion
}
