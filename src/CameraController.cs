/*
 * Keeps the camera trailing the player in LateUpdate: x is smoothed toward the player's x plus a
 * sideways shift, while y and z stay at a stored offset. A coroutine eases the z part of that
 * offset from 15 down to the zoom picked in Start.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour
{
    [SerializeField] Transform player;
    // swap controller flag
    [SerializeField] bool swapController;
    
    Vector3 offset;
    float t;
    float swapOffset;
    int cameraOffset;
    [SerializeField] float smooth = .15f;
    float velocity = 1.0f;
    #region UNITY_FUNCTIONS
    void Start()
    {
        swapOffset = swapController ? 2.5f : 0;
        // increase camera zoom if it has swap controller
        cameraOffset = (swapController && DataHelper.LevelIndex < 9) ? 12 : 10;

        offset = player.position + new Vector3(swapOffset, 0, 0) - transform.position;

        // animate camera back keeping player smaller
        StartCoroutine(OffsetAnimation());
    }
    void LateUpdate()
    {
        if (!player) return;

        float posX = Mathf.SmoothDamp(transform.position.x, player.position.x + swapOffset, ref velocity, smooth);
        Vector3 playerPos = player.position - offset;
        transform.position = new Vector3(posX, playerPos.y, playerPos.z);
    }
    #endregion
    IEnumerator OffsetAnimation()
    {
        while (t <= 1.0f)
        {
            t += Time.deltaTime;
            // Squaring t eases in: at t = 0.5 with a zoom of 10, z is Lerp(15, 10, 0.25) = 13.75.
            offset.z = Mathf.Lerp(15, cameraOffset, t * t);
            yield return null;
        }
    }
}
