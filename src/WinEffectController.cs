/*
 * A particle effect that destroys itself after its main duration. Once Follow is given a
 * transform, it copies that transform's position each frame, one unit further on z.
 */
using UnityEngine;

public class WinEffectController : MonoBehaviour
{
    private Transform followTrans;

    private void Start()
    {
        Destroy(gameObject, GetComponent<ParticleSystem>().main.duration);
    }

    public void Follow(Transform trans)
    {
        followTrans = trans;
    }

    private void Update()
    {
        // Unity treats a destroyed transform as false, so the effect stays where it is if its
        // target is destroyed.
        if (followTrans)
            transform.position = new Vector3(followTrans.position.x, followTrans.position.y, followTrans.position.z + 1);
    }
}
