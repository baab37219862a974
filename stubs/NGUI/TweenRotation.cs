// Stand-in for NGUI's TweenRotation: tweens the local rotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Vector3 e = Vector3.Lerp(from, to, factor);
        transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
    }
}
