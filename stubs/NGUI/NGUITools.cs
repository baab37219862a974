// Stand-in for NGUI's NGUITools: the object helpers the scripts call (SetActive, Destroy, AddChild).
using UnityEngine;

public static class NGUITools
{
    /// <summary>Activates or deactivates the object (a null object is ignored, as NGUI does).</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        go.SetActive(state);
    }

    /// <summary>Destroys the object at the end of the frame; a GameObject is first taken off its parent.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>Instantiates the prefab under the parent with a zero local position, no rotation, unit scale and the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}
