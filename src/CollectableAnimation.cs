/*
 * Spins a collectable until it is collected, then plays its sound and runs a coroutine that holds
 * it at the camera's x just in front of the player while scaling it by the curve. When curve time
 * passes 1 it raises AnimationCompleted and deactivates the holder, which falls back to this
 * object if unset.
 */
using UnityEngine;
using System;
using System.Collections;

public class CollectableAnimation : MonoBehaviour, ICollectable
{
    [SerializeField] AnimationCurve curve;
    [SerializeField] GameObject holder;
    [SerializeField] string clipName;

    Transform cameraTrans;

    const float animationSpeed = 3;
    const float rotationSpeed = 2;

    bool rotate = true;
    // invoked when animation is Completed;
    public event Action AnimationCompleted;
    #region UNITY_FUNCTIONS
    void OnEnable()
    {
        cameraTrans = Camera.main.transform;
        if (holder == null)
            holder = gameObject;
    }
    void Update()
    {
        // Spinning stops during the collect animation and while the holder is hidden.
        if (!rotate || !holder.activeSelf) return;
        transform.Rotate(Vector3.up * rotationSpeed);
    }
    #endregion
    public IEnumerator Animate(Transform player)
    {
        if (clipName == "Coin")
            AudioController.Instance.PlaySound(clipName, 0.4f, 0.05f);
        else
            AudioController.Instance.PlaySound(clipName);

        float t = 0;
        rotate = false;
        transform.rotation = Quaternion.identity;
        while (t <= 1)
        {
            // At speed 3 the loop lasts about a third of a second.
            t += Time.deltaTime * animationSpeed;
            // follow player
            transform.position = new Vector3(cameraTrans.position.x, player.position.y, player.position.z - 2);

            float scale = curve.Evaluate(t);
            transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }
        rotate = true;
        // Listeners run before the holder is deactivated, while the object is still active.
        OnAnimationCompleted();
        holder.SetActive(false);
    }
    // collect animation
    public void Collect(Transform player)
    {
        StartCoroutine(Animate(player));
    }
    void OnAnimationCompleted()
    {
        Action handler = AnimationCompleted;
        handler?.Invoke();
    }
}
