// Stand-in for NGUI's TweenTransform: tweens position, rotation and scale from one transform to another.
using UnityEngine;

public class TweenTransform : UITweener
{
    /// <summary>Where the tween starts; null = where the object stood when the tween first ran.</summary>
    public Transform from;
    /// <summary>Where the tween ends; null = the tween does nothing.</summary>
    public Transform to;

    bool mCached;
    Vector3 mPos;
    Quaternion mRot;
    Vector3 mScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        Transform t = transform;
        if (!mCached)
        {
            mCached = true;
            mPos = t.position;
            mRot = t.rotation;
            mScale = t.localScale;
        }
        if (from != null)
        {
            t.position = Vector3.Lerp(from.position, to.position, factor);
            t.localScale = Vector3.Lerp(from.localScale, to.localScale, factor);
            t.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        }
        else
        {
            t.position = Vector3.Lerp(mPos, to.position, factor);
            t.localScale = Vector3.Lerp(mScale, to.localScale, factor);
            t.rotation = Quaternion.Slerp(mRot, to.rotation, factor);
        }
    }
}
