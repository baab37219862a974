/*
 * Loads groups of Unity asset bundles from local files and publishes them through static fields.
 * Each nested loader targets its own folder under AssetsBundle beside the application's data
 * folder. Its Load coroutine fetches one bundle file after another, and each finished bundle goes
 * into a new ResIndexers stored in a static field, so other code can read it by class name. After
 * its last bundle, each Load sets its own GlobalClass flag. LoadingProgress reports the share of
 * completed steps, and Dispose sets the listed static references back to null.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 负责资源读取的类
/// </summary>
public class AssetsLoader
{
    #region 炎变化途 资源加载
    ///<summary>
    /// 加载炎变化途资源
    /// </summary>
    public class HTRes : IResLoader
    {
        /// <summary>
        /// Counts completed bundles. It is a float so that LoadingProgress divides in floating
        /// point: with an int, 3 / 5 would give 0 instead of 0.6.
        /// </summary>
        private float AllResourcesDone = 0.0f;
        /// <summary>
        /// Holds the current request only. Load reuses it for each bundle, so only one download is
        /// in progress at a time.
        /// </summary>
        private WWW data;
        /// <summary>
        /// Static, so callers read HTRes.sound without an instance. It is null until Load reaches
        /// this bundle, and null again after Dispose; a second Load replaces it.
        /// </summary>
        public static ResIndexers sound;
        public static ResIndexers prefab;
        public static ResIndexers materials;
        public static ResIndexers images;
        public static ResIndexers animations;

        /// <summary>
        /// Coroutine that loads sound, prefab, Images, animations and materials in that order, each
        /// only after the previous one finishes. It must run to the end before every static field
        /// here is set and LoadYanBianHuaTuRes becomes true.
        /// </summary>
        public System.Collections.IEnumerator Load()
        {
            data = new WWW(ResourcesPath + "sound.u3d");
            // Polls the request until it finishes. Each yield returns the current download's
            // progress (0 to 1). A Unity coroutine resumes one frame after yielding a plain value.
            while (!data.isDone)
            {
                yield return data.progress;
            }
            // assetBundle is read only after isDone is true, so the download has completed before
            // the bundle is passed to ResIndexers.
            sound = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "prefab.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            prefab = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "animations.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            animations = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "materials.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            materials = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            // Set only after all five bundles are stored, so code checking this flag can use every
            // static field above.
            GlobalClass.LoadYanBianHuaTuRes = true;
            // Drops the reference to the last request once its bundle has been handed to
            // ResIndexers.
            data = null;
        }

        /// <summary>
        /// Resets the request and the static fields listed here to null, so later reads through
        /// these names get null.
        /// </summary>
        public void Dispose()
        {
            data = null;
            sound = null;
            prefab = null;
            materials = null;
            animations = null;
        }

        public float LoadingProgress
        {
            // Moves only when a whole bundle completes: after 2 bundles it is 2 / 5 = 0.4, and
            // after all five it is 1.0. The progress of a download in flight is not included.
            get { return AllResourcesDone / 5; }
        }

        private string ResourcesPath
        {
            get { return "file://" + Application.dataPath + "/../AssetsBundle/HuaTu/"; }
        }
    }
    #endregion

    #region 炎变蜗牛 资源下载加载

    /// <summary>
    /// 加载炎变蜗牛资源
    /// </summary>
    public class MJokerRes : IResLoader
    {
        /// <summary>
        /// Instance counter of finished steps, read by LoadingProgress. It starts at zero for each
        /// new MJokerRes.
        /// </summary>
        private float AllResourcesDone = 0.0f;
        private WWW data;
        public static ResIndexers Sounds;
        public static ResIndexers Prefabs;
        public static ResIndexers Images;
        public static ResIndexers Materials;
        public static ResIndexers Animations;
        /// <summary>
        /// Holds the bundle from guiskin.u3d, the last file this loader requests.
        /// </summary>
        public static ResIndexers GUIskin;

        /// <summary>
        /// Loads Sounds, Prefabs, Materials, Images, Animations and then guiskin from the MJoker
        /// folder, one at a time, using the same wait-then-store steps as the other loaders.
        /// </summary>
        public System.Collections.IEnumerator Load()
        {
            data = new WWW(ResourcesPath + "Sounds.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Sounds = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Prefabs.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Prefabs = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Materials.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Materials = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Animations.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Animations = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            AllResourcesDone++;

            data = new WWW(ResourcesPath + "guiskin.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            GUIskin = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            AllResourcesDone++;
            // Raised only after the guiskin bundle is stored, marking the end of this loader's
            // sequence.
            GlobalClass.LoadMJokerRes = true;

            data = null;
        }

        public float LoadingProgress
        {
            get { return AllResourcesDone / 6; }
        }

        /// <summary>
        /// Resets the listed static bundle fields to null so code reading them afterwards sees
        /// null.
        /// </summary>
        public void Dispose()
        {
            Sounds = null;
            Prefabs = null;
            Images = null;
            Materials = null;
            Animations = null;
        }

        private string ResourcesPath
        {
            // Same layout as the other loaders, pointing at the MJoker subfolder.
            get { return "file://" + Application.dataPath + "/../AssetsBundle/MJoker/"; }
        }
    }
    #endregion

    #region 炎变麻将 资源下载加载

    /// <summary>
    ///加载炎变麻将资源
    /// </summary>
    public class MaJiangRes : IResLoader
    {
        private float AllResourcesDone = 0.0f;
        private WWW data;
        public static ResIndexers sound;
        public static ResIndexers prefab;
        /// <summary>
        /// Filled from spare1.u3d and spare2.u3d, loaded sixth and seventh in Load.
        /// </summary>
        public static ResIndexers spare1;
        public static ResIndexers spare2;
        public static ResIndexers loadTextue;
        public static ResIndexers materials;
        public static ResIndexers images;
        public static ResIndexers guiskin;
        public static ResIndexers fonts;
        public static  ResIndexers animations;

        /// <summary>
        /// Requests eight bundle files in sequence: sound, prefab, images, animations, materials,
        /// spare1, spare2 and guiskin. Each step blocks the next until its download is done.
        /// </summary>
        public System.Collections.IEnumerator Load()
        {
            data = new WWW(ResourcesPath + "sound.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            sound = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "prefab.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            prefab = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "animations.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            animations = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "materials.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            materials = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "spare1.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            spare1 = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "spare2.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            spare2 = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "guiskin.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            guiskin = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            // This extra step brings the count to 9, the divisor used in LoadingProgress. After
            // the eighth bundle progress reads 8 / 9 ≈ 0.89, and it reaches 1.0 just before
            // LoadMaJiangRes is set.
            AllResourcesDone++;

            // Signals that every bundle loaded by this class is available through its static
            // fields.
            GlobalClass.LoadMaJiangRes = true;

            data = null;
        }

        /// <summary>
        /// Resets the request and every static field declared in this class to null.
        /// </summary>
        public void Dispose()
        {
            data = null;
            sound = null;
            prefab = null;
            spare1 = null;
            spare2 = null;
            loadTextue = null;
            materials = null;
            images = null;
            guiskin = null;
            fonts = null;
            animations = null;
        }

        public float LoadingProgress
        {
            // Divides the count by 9: eight bundle completions plus the final increment after
            // guiskin.
            get { return AllResourcesDone / 9; }
        }

        private string ResourcesPath
        {
            get { return "file://" + Application.dataPath + "/../AssetsBundle/MaJiang/"; }
        }
    }
    #endregion

    #region 炎变斗地主 资源下载加载

    /// <summary>
    ///加载炎变斗地主资源
    /// </summary>
    public class DouDiZhuRes : IResLoader
    {
        /// <summary>
        /// Finished-step counter. It advances by one for most bundles, with extra increments after
        /// Animations and at the end.
        /// </summary>
        private float AllResourcesDone = 0.0f;
        private WWW data;
        public static ResIndexers Sounds;
        public static ResIndexers Prefabs;
        public static ResIndexers Images;
        public static ResIndexers Materials;
        public static ResIndexers Animations;
        public static ResIndexers GUIskin;

        /// <summary>
        /// Loads Sounds, Prefabs, Materials, Images, Animations and guiskin from the DDZ folder,
        /// storing each one before the next request starts.
        /// </summary>
        public System.Collections.IEnumerator Load()
        {
            data = new WWW(ResourcesPath + "Sounds.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Sounds = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Prefabs.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Prefabs = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Materials.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Materials = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Animations.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Animations = new ResIndexers(data.assetBundle);
            AllResourcesDone++;
            // Second increment after Animations, so the count goes from 4 to 6 at this point.
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "guiskin.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            GUIskin = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            // Final increment, making the count 8 to match the divisor in LoadingProgress, just
            // before LoadDdzRes is set.
            AllResourcesDone++;

            GlobalClass.LoadDdzRes = true;
            data = null;
        }

        public float LoadingProgress
        {
            // The count runs through 1, 2, 3, 4, 6, 7 and 8, so progress reads 0.125, 0.25, 0.375,
            // 0.5, 0.75, 0.875 and finally 1.0.
            get { return AllResourcesDone / 8; }
        }

        public void Dispose()
        {
            Sounds = null;
            Prefabs = null;
            Images = null;
            Materials = null;
            Animations = null;
        }

        private string ResourcesPath
        {
            // Points at the DDZ subfolder under AssetsBundle.
            get { return "file://" + Application.dataPath + "/../AssetsBundle/DDZ/"; }
        }
    }
    #endregion

    #region 游戏共用资源加载
    /// <summary>
    ///加载游戏共用资源
    ///</summary>
    public class CoomonRes : IResLoader
    {
        /// <summary>
        /// Counts the six shared bundles as they finish. It is never reset inside this class.
        /// </summary>
        private float AllResourcesDone = 0.0f;
        private WWW data;
        public static ResIndexers prefab;
        public static ResIndexers images;
        public static ResIndexers Materials;
        public static ResIndexers GUISkin;
        public static ResIndexers Spare1;
        /// <summary>
        /// Holds the bundle from loadTextue.u3d, the last of the six files Load requests.
        /// </summary>
        public static ResIndexers loadTextue;
        /// <summary>
        /// Loads Prefab, images, Materials, GUISkin, Spare1 and loadTextue from the Common folder
        /// in that order, then sets LoadCommonRes.
        /// </summary>
        public System.Collections.IEnumerator Load()
        {
            data = new WWW(ResourcesPath + "Prefab.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            prefab = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Materials.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Materials = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "GUISkin.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            GUISkin = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Spare1.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Spare1 = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "loadTextue.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            loadTextue = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            // Set only after the sixth bundle is stored.
            GlobalClass.LoadCommonRes = true;

            data = null;
        }

        /// <summary>
        /// Resets prefab, images, Materials and GUISkin to null.
        /// </summary>
        public void Dispose()
        {
            prefab = null;
            images = null;
            Materials = null;
            GUISkin = null;
        }

        public float LoadingProgress
        {
            // Six bundles, divided by 6: for example, 3 completed gives 0.5.
            get { return AllResourcesDone / 6; }
        }

        private string ResourcesPath
        {
            // Points at the Common subfolder under AssetsBundle.
            get { return "file://" + Application.dataPath + "/../AssetsBundle/Common/"; }
        }
    }
    #endregion

    #region 登陆界面的资源加载

    /// <summary>
    ///登陆界面的资源加载
    /// </summary>
    public class LoadingRes : IResLoader
    {
        /// <summary>
        /// Counts completed login bundles for LoadingProgress.
        /// </summary>
        private float AllResourcesDone = 0.0f;
        private WWW data;
        public static ResIndexers Fonts;
        public static ResIndexers images;
        public static ResIndexers GUIskin;
        public static ResIndexers Sounds;
        /// <summary>
        /// Holds the bundle from Ring.u3d, loaded last by this class.
        /// </summary>
        public static ResIndexers Ring;
        /// <summary>
        /// Loads Sounds, Images, Guiskin, Fonts and Ring from the Login folder one after another.
        /// Each static field is usable only once its own step has finished.
        /// </summary>
        public System.Collections.IEnumerator Load()
        {
            data = new WWW(ResourcesPath + "Sounds.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Sounds = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Guiskin.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            GUIskin = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Fonts.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Fonts = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            data = new WWW(ResourcesPath + "Ring.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Ring = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            // Raised after Ring is stored, so all five login bundles are in place when this is
            // true.
            GlobalClass.LoadLoginRes = true;
            data = null;
        }

        /// <summary>
        /// Resets images, GUIskin, Sounds and Fonts to null.
        /// </summary>
        public void Dispose()
        {
            images = null;
            GUIskin = null;
            Sounds = null;
            Fonts = null;
        }

        public float LoadingProgress
        {
            // Five bundles, divided by 5: after Sounds and Images it reads 0.4.
            get { return AllResourcesDone / 5; }
        }

        private string ResourcesPath
        {
            // Points at the Login subfolder under AssetsBundle.
            get { return "file://" + Application.dataPath + "/../AssetsBundle/Login/"; }
        }
    }
    #endregion
}
