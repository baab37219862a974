using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Screenshot helper behind the games' camera buttons: saves the screen as a PNG named after the
/// current time and gives back the file's path (the tool bar keeps it).
/// </summary>
public static class ScreenCaptor
{
    /// <summary>
    /// Folder the screenshots go to, next to the game's data folder.
    /// </summary>
    public static string ScreenShotFolder
    {
        get { return Path.Combine(Path.GetDirectoryName(Application.dataPath), "ScreenShot"); }
    }

    public static string captureScreenShot()
    {
        string folder = ScreenShotFolder;
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
        Application.CaptureScreenshot(path);
        return path;
    }
}
