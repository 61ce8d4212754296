/*
 * Turns on the sibling RippleEffect for two seconds each time the detector reports a Hit. One
 * WaitForSeconds object is cached and reused on every run.
 */
using System.Collections;
using UnityEngine;

public class RippleEffectToggle : MonoBehaviour
{
    [SerializeField]
    private CollisionDetector collisionDetector;
    private RippleEffect rippleEffect;
    private WaitForSeconds rippleLength = new WaitForSeconds(2);

    private void Start()
    {
        rippleEffect = GetComponent<RippleEffect>();
        collisionDetector.Hit += delegate { StartCoroutine(Toggle()); };
    }
    
    private IEnumerator Toggle()
    {
        rippleEffect.enabled = true;
        yield return rippleLength;
        rippleEffect.enabled = false;
    }
}
