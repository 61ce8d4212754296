/*
 * Base for objects that hide their obscuring parts when CollisionDetector raises Fit and show them
 * again when ObstaclesVisibilityController raises NoLongerVisible. Start subscribes to both events
 * and caches the detector's transform as player.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseClearSight : MonoBehaviour {

    [SerializeField]
    protected bool isDynamicShape;
    
    protected List<GameObject> obscuringChildren;

    private Transform player;

    // Use this for initialization
    protected void Start () {

        var detector = CollisionDetector.Instance;

        detector.Fit += OnFit;

        // Dynamic shapes never subscribe to NoLongerVisible, so once hidden, their children are
        // not reactivated here.
        if(!isDynamicShape)
        ObstaclesVisibilityController.Instance.NoLongerVisible += Reset;

        player = detector.transform;

    }

    private void Reset()
    {
    	if(transform.localPosition.y < 1f || obscuringChildren == null)
    	{
    		return;
    	}

        foreach(var child in obscuringChildren)
        {
            child.SetActive(true);
        }
    }

    private void OnFit()
    {
    	// Skipped when the player is above world y 3 or this object sits below local y 1.
    	if(player.transform.position.y > 3f || this.transform.localPosition.y < 1f)
    	{
    		return;
    	}
                
        RemoveObscuringObjects();
    }

    protected abstract void RemoveObscuringObjects();

}
