using UnityEngine;
using Color32 = UnityEngine.Color32;

/// <summary>
/// This class runs the animation for the obstacle fit, the shape is colored green when fits
/// </summary>
public class ObstacleFitAnimation : MonoBehaviour
{
    [SerializeField]
    private CollisionDetector collisionDetector;
    private readonly Color32 originalColor = new Color32(244, 67, 54, 255);
    private readonly Color32 animationColor = new Color32(76, 175, 80, 255);


    private void Start()
    {
        // sharedMaterial is the asset every renderer using this material shares, so these colour
        // changes reach all of those obstacles at once.
        var meshRenderer = GetComponentInChildren<MeshRenderer>(true);
        var material = meshRenderer.sharedMaterial;
        material.color = originalColor;
        // Turns green when the shape fits and returns to red once the obstacle has passed out of
        // view.
        collisionDetector.Fit += () => { material.color = animationColor; };
        GetComponent<ObstaclesVisibilityController>().NoLongerVisible += () => { material.color = originalColor; };
    }
}
