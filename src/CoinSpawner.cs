/*
 * Spawns coins off the obstacle controller's Visible event. Each event counts toward a score and
 * has a one in five chance to pool-spawn a coin at a random lane ahead of the player, announced
 * through Spawned. At most four coins appear per twenty events, after which both counters reset.
 */
using UnityEngine;
using System;

public class CoinSpawner : CollectableSpawner
{
    [SerializeField] GameObject coinPrefab;

    const int maxCoins = 4;
    // spawn 1 coin after reaching this score
    const int resetScore = 20;
    int coinsCount, score;
    // invoked when coin is spawned
    public event Action<Transform> Spawned;

    #region UNITY_FUNCTIONS
    void Start()
    {
        // visible subscription
        obstacle.GetComponentInParent<ObstaclesController>().Visible += ()
        =>
        {
            score++;
            // Integer Range(0, 5) yields 0 to 4, so only one value in five triggers a spawn.
            bool spawn = UnityEngine.Random.Range(0, 5) == 0 ? true : false;
            if (spawn && coinsCount < maxCoins)
            {
                Vector3 spawnPos = SpawnPoint;
                GameObject coin = ObjectPool.Spawn(coinPrefab, spawnPos);
                coin.transform.SetParent(transform);
                PlayAnimation(coin);
                coinsCount++;
                // coin spawned
                OnSpawned(coin.transform);
            }
            if (score == resetScore)
            {
                // reset score
                score = 0;
                coinsCount = 0;
            }
        };
    }
    #endregion
    void OnSpawned(Transform trans)
    {
        Action<Transform> handler = Spawned;
        handler?.Invoke(trans);
    }
}
