/*
 * Counts appearances of the obstacle's parent ObstaclesController and, once the count reaches a
 * threshold, moves this object to a spawn point, then shows it with an animation, a particle burst
 * and a sound, and raises Spawned. The threshold starts at 5 and grows by 2 for every CubePickup
 * collected. The counter resets after each spawn.
 */
using System;
using UnityEngine;

public class CubeSpawner : CollectableSpawner
{
    [SerializeField]
    private GameObject holder;
    [SerializeField]
    private ParticleSystem spawnEffect;
    private WinScreenController winScreen;
    private int score;
    private int spawnScore = 5;

    public event Action Spawned;

    private void Start()
    {
        winScreen = WinScreenController.Instance;

        // This subscribes to a static event, so every collected pickup raises the threshold. For
        // example, with two pickups collected, the next spawn needs 9 appearances.
        CubePickup.Collected += delegate { spawnScore += 2; };
        obstacle.GetComponentInParent<ObstaclesController>().Visible += delegate
        {
            score++;

            // The test is equality, but that still works: the threshold only grows and the score
            // goes up by one at a time, so it reaches the threshold and never jumps past it.
            if (score == spawnScore)
            {
                Spawn(SpawnPoint);
                score = 0;
            }
        };
    }

    private void Spawn(Vector3 pos)
    {
        transform.position = pos;
        PlayAnimation(gameObject);

        PlaySpawnEffect(pos);
        holder.SetActive(true);
        OnSpawned();
        AudioController.Instance.PlaySound("Collectible Spawned");
    }

    private void PlaySpawnEffect(Vector3 pos)
    {
        // The effect sits one unit below the spawn point and is parented to this object, so it
        // moves with it. It is destroyed after its main duration.
        Vector3 spawnEffectPos = new Vector3(pos.x, pos.y - 1, pos.z);
        var effect = Instantiate(spawnEffect, spawnEffectPos, Quaternion.identity, transform);

        effect.Play();
        Destroy(effect.gameObject, effect.main.duration);
    }

    private void OnSpawned()
    {
        Spawned?.Invoke();
    }

    protected override Vector3 SpawnPoint
    {
        get
        {
            // The first collectable on level 1 appears 5 units past the player's offset z
            // position. Levels above 8 use 1.8. Both cases take x and y from the obstacle's local
            // position.
            if (DataHelper.LevelIndex == 1 && winScreen.NumberOfCollectables == 0)
            {
                float x = obstacle.localPosition.x;
                float y = obstacle.localPosition.y;

                return new Vector3(x, y, player.position.z + positionOffset + 5);
            }
            else if (DataHelper.LevelIndex > 8)
            {
                float x = obstacle.localPosition.x;
                float y = obstacle.localPosition.y;

                return new Vector3(x, y, player.position.z + positionOffset + 1.8f);
            }

            return base.SpawnPoint;
        }
    }
}
