/*
 * Hides this coin object whenever the collision detector raises Fit, and skips it if it is already
 * inactive.
 */
using UnityEngine;

public class CoinDespawner : MonoBehaviour
{
    #region UNITY_FUNCTIONS
    void OnEnable()
    {
        CollisionDetector.Instance.Fit += ()
        =>
        {
            if (!gameObject.activeSelf) return;

            gameObject.SetActive(false);
        };
    }
    #endregion
}
