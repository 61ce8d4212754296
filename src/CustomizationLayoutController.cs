/*
 * Switches the customization screen between portrait and landscape arrangements: the grid column
 * constraint, the texture grid height and the cube's world position. It runs once in Awake and
 * again whenever this RectTransform's dimensions change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationLayoutController:MonoBehaviour
{
    [SerializeField]
    private Transform cube;
    [SerializeField]
    private List<GridLayoutGroup> grids;
    [SerializeField]
    private RectTransform textureGrid;
    [SerializeField] 
    private RectTransform button;


    private static readonly Vector3 cubePortraitPosition = new Vector3(0, 4, 2);
    private static readonly Vector3 cubeLandscapePosition = new Vector3(0, 3, 0);

    private float aspectRatio;

    private Vector2 originalSizeDelta;


    private void Awake()
    {
        // Read once; later size changes pick up orientation through MyScreen.IsPortrait but still
        // compare against this cached ratio.
        aspectRatio = MyScreen.AspectRatio;
        originalSizeDelta = textureGrid.sizeDelta;
        SetLayout();
    }

    void OnRectTransformDimensionsChange()
    {
        SetLayout();
    }

    private void SetLayout()
    {
        // Skips calls made before Awake has captured the original size, and calls made once the
        // cube is gone.
        if (!cube || originalSizeDelta == Vector2.zero)
        {
            return;
        }

        if (MyScreen.IsPortrait)
        {
            // Portrait gets the three-column layout only when the ratio exceeds 1.3; squarer
            // portrait screens fall back to landscape.
            if (aspectRatio > 1.3f)
            {
                UsePortraitLayout();
            }
            else
            {
                UseLandscapeLayout();
            }
        }
        else
        {
            UseLandscapeLayout();
        }
    }

    private void UseLandscapeLayout()
    {
        foreach (var grid in grids)
        {
            grid.constraintCount = 1;
        }
        // Keeps the width and sets the height to 1.5 button heights, e.g. a 100-unit button gives
        // a 150-unit grid.
        textureGrid.sizeDelta = new Vector2(textureGrid.sizeDelta.x, button.rect.height * 1.5f);
        cube.position = cubeLandscapePosition;
    }

    private void UsePortraitLayout()
    {
        foreach (var grid in grids)
        {
            grid.constraintCount = 3;
        }
        textureGrid.sizeDelta = originalSizeDelta;
        cube.position = cubePortraitPosition;
    }
}
