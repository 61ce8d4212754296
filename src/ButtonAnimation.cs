using UnityEngine;

/// <summary>
/// Pulses the button's scale to draw the eye; disabling it leaves the button at its own size.
/// </summary>
public class ButtonAnimation : MonoBehaviour
{
    [SerializeField]
    private float speed = 4f;

    [SerializeField]
    private float amount = 0.05f;

    private float t;

    private void Update()
    {
        t += Time.unscaledDeltaTime * speed;
        transform.localScale = Vector3.one * (1f + amount * Mathf.Sin(t));
    }

    private void OnDisable()
    {
        transform.localScale = Vector3.one;
    }
}
