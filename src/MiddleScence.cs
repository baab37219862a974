/*
 * Drives a loading scene. Awake puts a randomly chosen loading texture on this object's mesh.
 * Start then loads the level named in GlobalClass.LoadLevelName asynchronously and yields until it
 * finishes. Quit requests are cancelled while this component exists.
 */
using UnityEngine;
using System.Collections;

public class MiddleScence : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
       
        Texture texery =null;
        // Every case except 10101011 builds the same key as the default; that case leaves out the
        // underscore, e.g. "loading0" instead of "loading_0".
        switch (GlobalClass.CurrentRoomInfo.GameID)
        {
            case 10000300:
                // The cast truncates, so values under 1 pick index 0 and values from 1 to just
                // under 2 pick index 1.
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            case 20038400:
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            case 20000400:
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            case 10101010:
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            case 10101011:
                texery = AssetsLoader.CoomonRes.loadTextue["loading" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            case 30000002:
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            case 30000003:
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
            default:
                texery = AssetsLoader.CoomonRes.loadTextue["loading_" + (int)Random.Range(0f, 2f)] as Texture;
                break;
        }
        this.gameObject.GetComponent<MeshRenderer>().materials[0].mainTexture = texery;
        Debug.Log("======= ===跳转游戏场景==66666666666=");
    }
    // Use this for initialization
    IEnumerator Start()
    {
        
        AsyncOperation async = Application.LoadLevelAsync(GlobalClass.LoadLevelName);
        yield return async;
        Debug.Log("Loading complete");
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnApplicationQuit()
    {
        // Each quit request reaching this component is cancelled, so the application cannot be
        // closed this way while the scene loads.
        Application.CancelQuit();
    }
}
