/*
 * Easing curves for t in 0..1: MyLerp computes t(2−t), SLerp a sine ease, and Myerp blends 1
 * toward a along MyLerp.
 */
using UnityEngine;

public static class MyFunction
{
    public static float Myerp(float x, float a)
    {
        return Mathf.Lerp(1, a, (-x * x + 2 * x));
    }
    public static float SLerp(float t)
    {
        return Mathf.Sin(t * Mathf.PI * 0.5f);
    }
    public static float MyLerp(float t)
    {
        return (-t * t + 2 * t);
    }
}
