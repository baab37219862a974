/*
 * Creates a Recoders folder under the working directory and an empty file with the given name,
 * each only when missing.
 */
using UnityEngine;
using System.IO;

public class RecoderGameData
{
    static string folderepath = Directory.GetCurrentDirectory() + "/Recoders/";

    public static void WirteFile(object data, System.DateTime time, string filename)
    {
        if (!Directory.Exists(folderepath))
        {
            Directory.CreateDirectory(folderepath);
        }

        string path = folderepath + filename;
        if (!File.Exists(path))
        {
            // Close releases the handle File.Create opens, so the file is not left open.
            File.Create(path).Close();
        }
      
    }
}
