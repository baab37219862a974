// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object (or else of its renderer's material colour).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float a = from + (to - from) * factor;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = a;
        }
        else if (renderer != null)
        {
            Color c = renderer.material.color;
            renderer.material.color = new Color(c.r, c.g, c.b, a);
        }
    }
}
