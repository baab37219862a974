// Stand-in for UnityEngine's Application: level loading through EngineHost's scene table, paths, logged URL/quit calls.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isEditor => false;
        /// <summary>As in a built player, the data folder inside the game folder (the working directory), so the
        /// scripts' "dataPath/../AssetsBundle" is ./AssetsBundle. The folder itself need not exist.</summary>
        public static string dataPath => Environment.CurrentDirectory.Replace('\\', '/').TrimEnd('/') + "/Game_Data";
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Set by Quit() (the host decides what to do with it).</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Switches to the scene at the end of the current frame, as the engine does.</summary>
        public static void LoadLevel(string name) => EngineHost.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            var op = new AsyncOperation();
            EngineHost.pendingOps.Add(op);
            return op;
        }

        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static void CancelQuit() { quitRequested = false; }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("Application.CaptureScreenshot " + filename);
            try { File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG()); }
            catch (Exception e) { Debug.LogWarning("CaptureScreenshot: " + e.Message); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
