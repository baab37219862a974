// Stand-in for the UV scroller plug-in's UVScroller_DecalTex: scrolls the decal texture of its renderer's material sideways.
using UnityEngine;

public class UVScroller_DecalTex : MonoBehaviour
{
    /// <summary>Texture widths per second.</summary>
    public float scrollSpeed;
    /// <summary>A second speed the scripts set beside scrollSpeed; the scrolling reads only scrollSpeed.</summary>
    public float OldSpeed;

    float offset;

    void Update()
    {
        offset += scrollSpeed * Time.deltaTime;
        offset -= (float)System.Math.Floor(offset);
        if (renderer != null) renderer.material.SetTextureOffset("_DecalTex", new Vector2(offset, 0f));
    }
}
