using System;
using UnityEngine;

/// <summary>
/// This class is used to reset the gameworld origin
/// </summary>
public class OriginReset : MonoBehaviour
{
	/// <summary>
	/// This Event will be triggered when the origin resets
	/// </summary>
	public event Action<float> OriginReseting;//Offset when origin Resets
    private const float resetThreshold = 1000;  //Distance after which the origin is reset
 
	private void Start()
	{
		ObstaclesVisibilityController.Instance.NoLongerVisible += ResetOrigin;
    }
    /// <summary>
    /// This method is used to reset the orgin in the game world
    /// </summary>
	private void ResetOrigin()
    {
        // Past 1000 units along z, this object is moved back to z 0. Listeners get the old z, for
        // example 1012.5, so they can shift by the same amount.
        if(transform.position.z > resetThreshold)
        {
            var offset = transform.position.z;
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            OnOriginReseting(offset);
        }
    }
    /// <summary>
    /// This method triggers Origin reseting event
    /// </summary>
    private void OnOriginReseting(float offset)
    {
        OriginReseting?.Invoke(offset);
    }

}
