// Stand-in for NGUI's UITweener: the base of the Tween* components; while enabled it moves its factor 0..1 over duration each Update and applies the eased value.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Makes the ease curves steeper.</summary>
    public bool steeperCurves;
    /// <summary>Seconds from the start value to the end value.</summary>
    public float duration = 1f;
    /// <summary>Run once each time a Once tween reaches its end.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>The tween whose finished callbacks are running.</summary>
    public static UITweener current;
    /// <summary>NGUI's older finish message: sent to an event receiver object, which the scripts never
    /// give, so (as in NGUI) nothing is sent.</summary>
    public string callWhenFinished;

    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    /// <summary>Factor change per second, signed by the play direction.</summary>
    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Math.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
            }
            return mAmountPerDelta;
        }
    }

    void Start()
    {
        Update();
    }

    void Update()
    {
        mFactor += amountPerDelta * Time.deltaTime;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)Math.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor < 0f ? 0f : (mFactor > 1f ? 1f : mFactor);
            Sample(mFactor, true);
            enabled = false;
            // NGUI runs finished callbacks only when no tween's callbacks are running (no re-entrance)
            if (current == null) { current = this; try { EventDelegate.Execute(onFinished); } finally { current = null; } }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Plays forward from where the tween stands (the old NGUI name of PlayForward).</summary>
    public void Play()
    {
        Play(true);
    }

    public void PlayForward()
    {
        Play(true);
    }

    void Play(bool forward)
    {
        mAmountPerDelta = Math.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    /// <summary>Puts the tween back at its start value (its end value when playing in reverse).</summary>
    public void ResetToBeginning()
    {
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float val = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
        if (method == Method.EaseIn)
        {
            val = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - val));
            if (steeperCurves) val *= val;
        }
        else if (method == Method.EaseOut)
        {
            val = (float)Math.Sin(0.5 * Math.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            const double pi2 = Math.PI * 2.0;
            val = (float)(val - Math.Sin(val * pi2) / pi2);
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = val < 0f ? -1f : 1f;
                val = 1f - Math.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        OnUpdate(val, isFinished);
    }

    /// <summary>Applies the eased factor (0 = from, 1 = to) to what the tween drives.</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);
}
