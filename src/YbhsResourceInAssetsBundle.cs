/*
 * A coroutine that loads five asset bundles one after another from an AssetsBundle/YBHS folder
 * beside the data path. Each bundle is wrapped in a ResIndexers stored in a static field. It
 * advances a step counter that LoadingProgress divides by 9. At the end it sets
 * GlobalClass.LoadYanBianHongShiRes. Dispose clears the indexers, unloads every kept bundle and
 * resets progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YbhsResourceInAssetsBundle : IResLoader
{
    #region 加载资源显示进度条所需资源
    private float AllResourcesDone;
    WWW data;
    #endregion
    public static ResIndexers Prefabs;
    public static ResIndexers Images;
    public static ResIndexers Guiskins;
    public static ResIndexers Sounds;
    public static ResIndexers Spare1;
    /// <summary>
    /// Bundles kept so Dispose can unload them. The list is static, so every instance shares it.
    /// </summary>
    private static List<AssetBundle> LoadedBundles = new List<AssetBundle>();

    /// <summary>
    /// Null bundles are not recorded but are still returned, so the indexer is built either way.
    /// </summary>
    private static AssetBundle Keep(AssetBundle bundle)
    {
        if (bundle != null)
        {
            LoadedBundles.Add(bundle);
        }
        return bundle;
    }

    public YbhsResourceInAssetsBundle() { }

    private string ResourcesPath
    {
        get
        {
            return "file://" + Application.dataPath + "/../AssetsBundle/YBHS/"; 
        }
    }

    public IEnumerator Load()
    {
        
        //声音
        data = new WWW(ResourcesPath + "Sounds.u3d");
        // Yielding the progress float resumes the coroutine on the next frame, polling until the
        // download finishes.
        while (!data.isDone)
        {
            yield return data.progress;
        }
        Sounds = new ResIndexers(Keep(data.assetBundle));
        AllResourcesDone++;
        //预设Prefabs
        data = new WWW(ResourcesPath + "Prefabs.u3d");
        while (!data.isDone)
        {
            yield return data.progress;
        }
        Prefabs = new ResIndexers(Keep(data.assetBundle));
        AllResourcesDone++;
        //全局规定公用的贴图
        data = new WWW(ResourcesPath + "Images.u3d");
        while (!data.isDone)
        {
            yield return data.progress;
        }
        Images = new ResIndexers(Keep(data.assetBundle));
        // Images adds four steps, GUIskin two and the other bundles one each, for a total of 9 to
        // match the LoadingProgress divisor. After Images, progress reads 6/9.
        AllResourcesDone++;
        AllResourcesDone++;
        AllResourcesDone++;
        AllResourcesDone++;
       
        //GUISkin的贴图
        data = new WWW(ResourcesPath + "GUIskin.u3d");
        while (!data.isDone)
        {
            yield return data.progress;
        }
        Guiskins = new ResIndexers(Keep(data.assetBundle));
        AllResourcesDone++;
        AllResourcesDone++;
        data = new WWW(ResourcesPath + "Spare1.u3d");
        while (!data.isDone)
        {
            yield return data.progress;
        }
        Spare1 = new ResIndexers(Keep(data.assetBundle));
        AllResourcesDone++;
        GlobalClass.LoadYanBianHongShiRes = true;
        data = null;
    }
    public float LoadingProgress
    {
        get
        {
            // Reaches 1 only after all five bundles load; Dispose sets it back to 0.
            return AllResourcesDone / 9f;
        }
    }
    public void Dispose()
    {
        Prefabs = null;
        Images = null;
        Guiskins = null;
        Sounds = null;
        Spare1 = null;
        foreach (AssetBundle bundle in LoadedBundles)
        {
            if (bundle != null)
            {
                // Unload(false) frees the bundle data but leaves assets already loaded from it in
                // memory.
                bundle.Unload(false);
            }
        }
        LoadedBundles.Clear();
        AllResourcesDone = 0;
    }
}
