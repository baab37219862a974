// Stand-in for NGUI's SpringPosition: springs the local position to the target over the next frames, then turns itself off.
using System;
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;

    const float strength = 10f;
    float mThreshold;

    void Update()
    {
        float delta = Time.deltaTime;
        Transform t = transform;
        if (mThreshold == 0f) mThreshold = SqrDistance(target, t.localPosition) * 0.00001f;
        t.localPosition = Vector3.Lerp(t.localPosition, target, SpringLerp(delta));
        if (mThreshold >= SqrDistance(target, t.localPosition))
        {
            t.localPosition = target;
            enabled = false;
        }
    }

    // NGUIMath.SpringLerp: the share of the distance covered in deltaTime, 1 ms steps of strength/1000 each.
    static float SpringLerp(float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = (int)Math.Round(deltaTime * 1000f);
        return (float)(1.0 - Math.Pow(1.0 - 0.001 * strength, ms));
    }

    static float SqrDistance(Vector3 a, Vector3 b)
    {
        float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
        return x * x + y * y + z * z;
    }
}
