/*
 * Creates the in-scene resource holder and initialises it at once in the constructor.
 */
using UnityEngine;

public class YbhsResource 
{

    public YbhsResourceInScenes ResourceInScenes;

    public YbhsResource()
    {
        ResourceInScenes = new YbhsResourceInScenes();
        InitResource();
    }

    public void InitResource()
    {
        ResourceInScenes.Init();
    }
}
