using System.Collections.Generic;
using UnityEngine;
using static PlayerController;


/// <summary>
/// This class is used in Swap shape obstacles for clearing its obscuring object
/// </summary>
public class SwapClearSight : BaseClearSight
{
    private Transform cameraTrans;

    private void Start()
    {
        base.Start();
        cameraTrans = Camera.main.transform;
    }

    /// <summary>
    /// Removes the obscuring objects.
    /// </summary>
    protected override void RemoveObscuringObjects()
    {
        // The camera counts as in this column only within XMoveDistance of the wall's local x.
        var offSet = transform.localPosition.x - cameraTrans.position.x;

        //Return if the camera is not in this obstacle's column
        if (offSet > XMoveDistance || offSet < -XMoveDistance)
        {
            return;
        }

        if (!isDynamicShape)
        {
            obscuringChildren = new List<GameObject>();
        }

        var children = transform.GetActiveChildren();
        // Which side's outer pieces are kept depends on the camera's side and on whether this wall
        // sits at the matching offset.
        var offsetValue = cameraTrans.position.x > 0 ? XMoveDistance : 0;
        foreach (var child in children)
        {
            var intPos = new Vector2(Mathf.Round(child.localPosition.x), Mathf.Round(child.localPosition.y));
            if (intPos.y > 1)
            {
                continue;
            }
            if (transform.localPosition.x == offsetValue) //When the obscuring object is at positive position
            {
                if (intPos.x > 1)
                {
                    continue;
                }
            }
            else if (intPos.x < -1) //When the obscuring object is at negative position
            {
                continue;
            }
            if (!isDynamicShape)
            {
                obscuringChildren.Add(child.gameObject);
            }

            child.gameObject.SetActive(false);
        }
    }
}
