/*
 * Applies materials from the shared static Materials list to every child renderer, including
 * inactive ones. It runs on the first ShapeCreated event only, and on every AnimationCompleted
 * event.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialController : MonoBehaviour
{
    public static List<Material> Materials = new List<Material>();
    private bool isPlayerMaterialSet;

    private void Awake()
    {
        var shapeGenerator = GetComponent<PlayerShapeGenerator>();
        if (shapeGenerator)
        {
            shapeGenerator.ShapeCreated += () =>
            {
                if (isPlayerMaterialSet) return;
                SetMaterial();
                isPlayerMaterialSet = true;
            };
        }

        var animation = GetComponent<CubeTextureAnimation>();
        if (animation)
        {
            animation.AnimationCompleted += SetMaterial;
        }
    }

    private void SetMaterial()
    {
        var renderers = GetComponentsInChildren<Renderer>(true);
        // An empty list leaves all renderers unchanged. A single material goes on every renderer.
        if (Materials.Count == 1)
        {
            foreach (var r in renderers)
            {
                r.material = Materials[0];
            }
        }

        if (Materials.Count > 1)
        {
            for (var i = 0; i < renderers.Length; i++)
            {
                // Materials are assigned by index only when the counts match. Otherwise each
                // renderer gets a random one; the integer Random.Range excludes Materials.Count.
                if (renderers.Length == Materials.Count)
                {
                    renderers[i].material = Materials[i];
                }
                else
                {
                    renderers[i].material = Materials[Random.Range(0, Materials.Count)];
                }
            }
        }
    }
}
