/*
 * Creates the scene resource registry and fills it from tagged scene objects at once; calling
 * InitResource again repeats the tag search into the already filled dictionaries.
 */
using UnityEngine;

public class JlhsResource
{
    /// <summary>
    /// 关卡资源
    /// </summary>
    public JlhsResourceInScenes ResourceInScenes;

    public JlhsResource()
    {
        ResourceInScenes = new JlhsResourceInScenes();
        InitResource();
    }

    /// <summary>
    /// 初始化资源
    /// </summary>
    public void InitResource()
    {
        ResourceInScenes.Init();
    }
}
