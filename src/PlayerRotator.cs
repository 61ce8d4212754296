using System.Collections;
using UnityEngine;

/// <summary>
/// This class turns this object's children about its centre on a tap: a shape's cubes by a quarter
/// turn, or two shapes side by side by a half turn, which swaps them.
/// </summary>
public class PlayerRotator : MonoBehaviour
{
    /// <summary>
    /// 90 reaches every angle in Rotation.Angles; 180 swaps two shapes.
    /// </summary>
    [SerializeField]
    private float step = 90;
    [SerializeField]
    private float rotationSpeed = 6;

    public bool IsRotationCompleted { get; private set; } = true;

    private void Start()
    {
        GetComponentInParent<PlayerController>().Click += () =>
        {
            if (IsRotationCompleted)
            {
                StartCoroutine(Turn());
            }
        };
    }

    private IEnumerator Turn()
    {
        // Only this object turns while the turn runs, so the children's local positions always hold
        // whole cells; the turn is moved into them at the end.
        IsRotationCompleted = false;
        for (float t = 0; t < 1; t += Time.deltaTime * rotationSpeed)
        {
            transform.localRotation = Quaternion.AngleAxis(step * t, Vector3.forward);
            yield return null;
        }
        transform.localRotation = Quaternion.identity;
        foreach (Transform child in transform)
        {
            // Rounded to half cells: cubes sit on whole cells, two shapes 2.5 either side.
            child.localPosition = (Rotation.Rotate(child.localPosition, step) * 2).Round() / 2;
        }
        IsRotationCompleted = true;
    }
}
