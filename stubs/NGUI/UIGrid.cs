// Stand-in for NGUI's UIGrid: lays its active children out in a row of cells (NGUI's default horizontal arrangement).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    /// <summary>Set to have the grid lay its children out again on its next Update.</summary>
    public bool repositionNow;

    // NGUI's default cell width; a scene sets its own in the inspector. With NGUI's default of no
    // limit per line, every child goes on the one row.
    const float cellWidth = 200f;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places each active child, in child order, at the next cell: x grows by cellWidth, y is 0, z is kept.</summary>
    public void Reposition()
    {
        Transform t = transform;
        int x = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            child.localPosition = new Vector3(cellWidth * x, 0f, child.localPosition.z);
            ++x;
        }
    }
}
