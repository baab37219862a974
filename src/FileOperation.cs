/*
 * Reads and writes whole files as byte arrays and logs failures through Common.Log instead of
 * throwing. read gives null when the file is absent or reading fails. save builds its target path
 * through GetUserDirectoryPath, which creates the folder if needed, and returns that path or an
 * empty string.
 */
using System;
using System.IO;

/// <summary>
///  文件操作类
/// </summary>
public class FileOperation
{
    public FileOperation()
    {

    }

    /// <summary>
    /// 读取文件
    /// </summary>
    public static byte[] read(string path)
    {
        byte[] fileBytes = null;
        // A missing file returns null before any stream is opened, which is the same result a read
        // error gives, so callers cannot tell the two apart.
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                fileBytes = new byte[stream.Length];
                stream.Read(fileBytes, 0, (int)stream.Length);
                stream.Close();
            }
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
            fileBytes = null;
        }
        return fileBytes;
    }


    /// <summary>
    /// 写入文件
    /// </summary>
    public static string save(byte[] fileBytes, string directory, string fileName)
    {
        // If GetUserDirectoryPath fails it returns an empty path, the FileStream constructor below
        // then throws, and the catch turns that into an empty return too.
        String path = GetUserDirectoryPath(directory, fileName);
        try
        {
            // FileMode.Create truncates an existing file, and an empty path is returned when the
            // write failed.
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                stream.Write(fileBytes, 0, fileBytes.Length);
                stream.Close();
            }
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
            path = string.Empty;
        }
        return path;

    }

    /// <summary>
    /// 得到完整文件夹路径
    /// </summary>
    public static string GetUserDirectoryPath(string directory, string fileName)
    {
        string path = string.Empty;
        try
        {
            Common.Log(directory);
            //如果不存在此文件夹路径则创建该文件夹路
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // Joins with a backslash, so "saves" and "a.dat" give "saves\a.dat"; any exception
            // leaves the empty string set at the start.
            path = directory + "\\" + fileName;
            Common.Log(path);
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return path;
    }
}
