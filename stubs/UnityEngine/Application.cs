// Stand-in for UnityEngine's Application: level loading through EngineHost's scene table, paths, logged URL/quit calls.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static bool isLoadingLevel => EngineHost.LoadPending;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string dataPath => Environment.CurrentDirectory.Replace('\\', '/');
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Set by Quit() (the host decides what to do with it).</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Switches to the scene at the end of the current frame, as the engine does.</summary>
        public static void LoadLevel(string name) => EngineHost.RequestLoad(name, false);
        public static void LoadLevel(int index) => LoadLevel(LevelName(index));
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            var op = new AsyncOperation();
            EngineHost.pendingOps.Add(op);
            return op;
        }
        static string LevelName(int index)
        {
            int i = 0;
            foreach (var k in EngineHost.Scenes.Keys) if (i++ == index) return k;
            return "#" + index;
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
        public float progress => isDone ? 1f : 0f;
    }
}
