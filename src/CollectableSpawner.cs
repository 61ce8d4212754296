/*
 * Base for collectable spawners: Awake finds the player and the first child of the Obstacles
 * object and hooks the player's origin reset. SpawnPoint then picks a random lane at the
 * obstacle's local height, 23 units ahead of the player.
 */
using UnityEngine;

public class CollectableSpawner : MonoBehaviour
{
    /// <summary>
    /// Three lanes: one move distance left, the centre and one move distance right.
    /// </summary>
    protected static readonly int[] possibleSpawnPoints = new int[] { -PlayerController.XMoveDistance, 0, PlayerController.XMoveDistance };
    protected const int positionOffset = 23;
    SpawnAnimation spawnAnimation;
    protected Transform obstacle, player;
    #region UNITY_FUNCTIONS
    protected virtual void Awake()
    {
        player = GameObject.FindWithTag("Player").transform;
        player.GetComponent<OriginReset>().OriginReseting += transform.Reset;
        obstacle = GameObject.FindWithTag("Obstacles").transform.GetChild(0);
    }
    #endregion
    protected void PlayAnimation(GameObject obj)
    {
        spawnAnimation = obj.GetComponent<SpawnAnimation>();
        spawnAnimation.Animate();
    }
    protected virtual Vector3 SpawnPoint
    {
        get
        {
            int index = UnityEngine.Random.Range(0, possibleSpawnPoints.Length);
            int spawnPoint = possibleSpawnPoints[index];
            float y = obstacle.localPosition.y;
            return new Vector3(spawnPoint, y, player.position.z + positionOffset);
        }
    }
}
