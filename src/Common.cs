using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 公共方法：日志、网络、窗口、按钮、等级经验、手模与道具等各场景共用的帮助函数。
/// The Windows calls (user32) are DllImports; where the window API does not exist (not Windows)
/// each wrapper logs nothing and answers as "no window" (IntPtr.Zero / 0 / false).
/// </summary>
public static class Common
{
    #region 日志
    public static void Log(object message)
    {
        Debug.Log(message);
    }
    #endregion

    #region 加密
    /// <summary>MD5 of the UTF-8 text as 32 lower-case hex digits (the signature of site links).</summary>
    public static string Encrypt(string text)
    {
        return DataParse.Encrypt(text);
    }
    #endregion

    #region 网络
    /// <summary>
    /// The IPv4 address of a host name (the first one DNS gives); an IP address, or a name that
    /// can't be resolved, comes back as it is (then the connect itself reports the failure).
    /// </summary>
    public static string GetHostByUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return url;
        }
        string host = url.Trim();
        IPAddress ip;
        if (IPAddress.TryParse(host, out ip))
        {
            return host;
        }
        try
        {
            IPAddress[] addresses = Dns.GetHostAddresses(host);
            foreach (IPAddress a in addresses)
            {
                if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return a.ToString();
                }
            }
            if (addresses.Length > 0)
            {
                return addresses[0].ToString();
            }
        }
        catch (Exception ex)
        {
            Log("解析域名失败：" + host + " " + ex.Message);
        }
        return host;
    }

    /// <summary>Drops the room (game) server connection; the lost-connection event follows.</summary>
    public static void DisConnectServer()
    {
        if (SmartFox.Connection.IsConnected())
        {
            SmartFox.Connection.Disconnect();
        }
    }

    /// <summary>Closes both connections and quits the client.</summary>
    public static void CloseClient()
    {
        try
        {
            if (SmartFox.Connection.IsConnected())
            {
                SmartFox.Connection.Disconnect();
            }
            SmartFox hall = new SmartFox();
            if (hall.IsConnected)
            {
                hall.DisConnectServer();
            }
        }
        catch (Exception ex)
        {
            Log("关闭连接出错：" + ex.Message);
        }
        Application.Quit();
    }

    /// <summary>The MAC address of the first working network card ("00-1A-2B-..."), "" when none.</summary>
    public static string GetMacAddressByNetworkInformation()
    {
        try
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback || ni.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }
                byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                if (mac.Length == 0)
                {
                    continue;
                }
                return BitConverter.ToString(mac);
            }
        }
        catch (Exception ex)
        {
            Log("读取网卡地址失败：" + ex.Message);
        }
        return string.Empty;
    }
    #endregion

    #region 窗口 (user32)
    [StructLayout(LayoutKind.Sequential)]
    private struct FLASHWINFO
    {
        public uint cbSize;
        public IntPtr hwnd;
        public uint dwFlags;
        public uint uCount;
        public uint dwTimeout;
    }

    private const uint FLASHW_ALL = 3;
    private const uint FLASHW_TIMERNOFG = 12;

    [DllImport("user32.dll", EntryPoint = "FlashWindowEx")]
    private static extern bool NativeFlashWindowEx(ref FLASHWINFO info);

    [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
    private static extern IntPtr NativeFindWindow(string className, string windowName);

    [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
    private static extern IntPtr NativeGetActiveWindow();

    [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
    private static extern int NativeGetWindowLong(IntPtr hWnd, int index);

    [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
    private static extern int NativeSetWindowLong(IntPtr hWnd, int index, int newLong);

    [DllImport("user32.dll", EntryPoint = "RedrawWindow")]
    private static extern bool NativeRedrawWindow(IntPtr hWnd, IntPtr rectUpdate, IntPtr regionUpdate, int flags);

    /// <summary>Flashes the client's taskbar button until it comes to the front (new message, invite...).</summary>
    public static void FlashWindow()
    {
        IntPtr hwnd = GlobalClass.Hwnd != IntPtr.Zero ? GlobalClass.Hwnd : GetActiveWindow();
        if (hwnd == IntPtr.Zero)
        {
            return;
        }
        try
        {
            FLASHWINFO info = new FLASHWINFO();
            info.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
            info.hwnd = hwnd;
            info.dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG;
            info.uCount = uint.MaxValue;
            info.dwTimeout = 0;
            NativeFlashWindowEx(ref info);
        }
        catch (Exception)
        {
            // no window API here
        }
    }

    public static IntPtr FindWindow(string className, string windowName)
    {
        try
        {
            return NativeFindWindow(className, windowName);
        }
        catch (Exception)
        {
            return IntPtr.Zero;
        }
    }

    public static IntPtr GetActiveWindow()
    {
        try
        {
            return NativeGetActiveWindow();
        }
        catch (Exception)
        {
            return IntPtr.Zero;
        }
    }

    public static long GetWindowLong(IntPtr hWnd, int index)
    {
        try
        {
            return NativeGetWindowLong(hWnd, index);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static long SetWindowLong(IntPtr hWnd, int index, long newLong)
    {
        try
        {
            return NativeSetWindowLong(hWnd, index, unchecked((int)newLong));
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static bool RedrawWindow(IntPtr hWnd, IntPtr rectUpdate, IntPtr regionUpdate, int flags)
    {
        try
        {
            return NativeRedrawWindow(hWnd, rectUpdate, regionUpdate, flags);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>Switches between full screen and the 1024x768 window.</summary>
    public static void FillScreen()
    {
        if (Screen.fullScreen)
        {
            Screen.SetResolution(1024, 768, false);
        }
        else
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
    }

    /// <summary>
    /// True when the machine has at least 1 GB of physical memory (1000 MB, leaving room for what the
    /// system reserves). Read through HardCheck (kernel32); where that API does not exist the size
    /// comes from /proc/meminfo, and when neither can be read the check passes.
    /// </summary>
    public static bool CheckHard()
    {
        const double minMegabytes = 1000;
        try
        {
            return HardCheck.HarcCheck_Instance.MemSize >= minMegabytes;
        }
        catch (Exception)
        {
        }
        try
        {
            foreach (string line in File.ReadAllLines("/proc/meminfo"))
            {
                if (line.StartsWith("MemTotal:"))
                {
                    string kb = line.Substring("MemTotal:".Length).Replace("kB", string.Empty).Trim();
                    return double.Parse(kb) / 1024 >= minMegabytes;
                }
            }
        }
        catch (Exception)
        {
        }
        return true;
    }
    #endregion

    #region 界面
    /// <summary>Darkens the whole screen behind a dialog; withBackground draws it darker.</summary>
    public static void ScrrenMask()
    {
        ScrrenMask(false);
    }

    public static void ScrrenMask(bool withBackground)
    {
        Color old = GUI.color;
        GUI.color = new Color(0f, 0f, 0f, withBackground ? 0.6f : 0.3f);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
        GUI.color = old;
    }

    /// <summary>Draws the background of a scroll bar.</summary>
    public static void ScrollBackGround(Rect position, Texture2D background)
    {
        if (background != null)
        {
            GUI.DrawTexture(position, background);
        }
    }

    /// <summary>A fixed-size char field up to its first '\0' (all of it when there is none).</summary>
    public static string CutAtNul(char[] chars)
    {
        if (chars == null)
            return string.Empty;
        int end = Array.IndexOf(chars, '\0');
        return new string(chars, 0, end < 0 ? chars.Length : end);
    }

    /// <summary>Length of the text in bytes as the server counts it: 1 for ASCII, 2 for any other character.</summary>
    public static int GetByteLengthOfString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        int length = 0;
        foreach (char c in text)
        {
            length += c < 0x80 ? 1 : 2;
        }
        return length;
    }

    /// <summary>
    /// The descendant of parent with that name (searched depth first), or null. On a placeholder
    /// object whose art is missing, the engine's own child lookup gives the missing child.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        Transform found = FindInChildren(parent.transform, name);
        if (found == null)
        {
            found = parent.transform.FindChild(name);
        }
        return found != null ? found.gameObject : null;
    }

    private static Transform FindInChildren(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform deeper = FindInChildren(child, name);
            if (deeper != null)
            {
                return deeper;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets what a 3D button does when clicked and whether it answers at all: the button's
    /// ButtonAction (added when missing) gets the click handler and is enabled or disabled; a
    /// ButtonRender on it shows the normal look (column 0) or the greyed look (column 3).
    /// </summary>
    public static void SetButtonEnable(GameObject button, ButtonAction.BtnEvents onClick, bool enable = true)
    {
        if (button == null)
        {
            return;
        }
        ButtonAction action = button.GetComponent<ButtonAction>();
        if (action == null)
        {
            action = button.AddComponent<ButtonAction>();
        }
        action.OnClicked = onClick;
        action.enabled = enable;
        ButtonRender render = button.GetComponent<ButtonRender>();
        if (render != null)
        {
            render.CurrentButton = enable ? 0 : 3;
        }
    }
    #endregion

    #region 金币与等级
    /// <summary>神奇币 is sent times ten: 125 is 12.5.</summary>
    public static float SQChu10(int value)
    {
        return value / 10f;
    }

    /// <summary>The level reached with that much experience in the game (1 at least; 0 for a game without a level table).</summary>
    public static int GetExperienceLevel(int gameId, int experience)
    {
        int level;
        int next;
        LevelOf(gameId, experience, out level, out next);
        return level;
    }

    /// <summary>Level and the experience the next level needs (the top level's own when at the top); returns "N级".</summary>
    public static string GetExperienceLevelHelp(int gameId, int experience, ref int level, ref int nextLevelExperience)
    {
        LevelOf(gameId, experience, out level, out nextLevelExperience);
        return level + "级";
    }

    public static string GetExperienceLevelHelp(int gameId, int experience)
    {
        int level = 0;
        int next = 0;
        return GetExperienceLevelHelp(gameId, experience, ref level, ref next);
    }

    private static void LevelOf(int gameId, int experience, out int level, out int nextLevelExperience)
    {
        List<ExperienceLevel> table;
        level = 0;
        nextLevelExperience = 0;
        // A game without a level table (one the hall does not know) has no level.
        if (!GlobalClass.GameLevelConfig.TryGetValue(gameId.ToString(), out table))
        {
            return;
        }
        level = table[0].Level;
        nextLevelExperience = table[table.Count - 1].Experience;
        for (int i = 0; i < table.Count; i++)
        {
            if (experience >= table[i].Experience)
            {
                level = table[i].Level;
                nextLevelExperience = i + 1 < table.Count ? table[i + 1].Experience : table[i].Experience;
            }
            else
            {
                break;
            }
        }
    }
    #endregion

    #region 手模与道具
    /// <summary>
    /// A hand model (the man's or the woman's, prefab "hand_man" / "hand_woman" of the common
    /// resources) at the position and rotation; the shop's copy is named "ShopHand_...".
    /// </summary>
    public static GameObject CreateHand(bool isBoy, Vector3 position, Quaternion rotation, bool forShop)
    {
        string prefabName = isBoy ? "hand_man" : "hand_woman";
        UnityEngine.Object prefab = AssetsLoader.CoomonRes.prefab != null ? AssetsLoader.CoomonRes.prefab[prefabName] : null;
        GameObject hand;
        if (prefab != null)
        {
            hand = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
        else
        {
            Log("手模资源没有加载：" + prefabName);
            hand = new GameObject();
            hand.transform.position = position;
            hand.transform.rotation = rotation;
        }
        hand.name = (forShop ? "ShopHand_" : "Hand_") + prefabName;
        return hand;
    }

    /// <summary>Shows or hides every prop worn on the hands.</summary>
    public static void ShowOrHideHandProp(bool show, List<GameObject> props)
    {
        if (props == null)
        {
            return;
        }
        foreach (GameObject prop in props)
        {
            if (prop != null)
            {
                prop.SetActiveRecursively(show);
            }
        }
    }

    /// <summary>A tattoo in the shop: the tattoo's material (man's or woman's) on the hand mesh "mid".</summary>
    public static void LoadWenSheng(string propName, GameObject mid, bool isBoy)
    {
        PutTattoo(propName, mid, isBoy);
    }

    /// <summary>A tattoo at the table: the same on that player's hand mesh.</summary>
    public static void LoadWenShengInGame(string propName, GameObject mid, bool isBoy)
    {
        PutTattoo(propName, mid, isBoy);
    }

    private static void PutTattoo(string propName, GameObject mid, bool isBoy)
    {
        if (mid == null || mid.renderer == null)
        {
            return;
        }
        Material material = PropMaterial(propName + (isBoy ? "_man" : "_woman"));
        if (material != null)
        {
            mid.renderer.material = material;
        }
    }

    /// <summary>Fingernails in the shop: shows the five nails of the woman's shop hand with the prop's material.</summary>
    public static void LoadFigernail(string propName)
    {
        GameObject hand = GlobalClass.HandObject_girl;
        if (hand == null)
        {
            return;
        }
        for (int i = 1; i <= 5; i++)
        {
            PaintNail(FindChild(hand, "fingernail0" + i), propName);
        }
    }

    /// <summary>Fingernails at the table: the five nails ("fingernail01".."05") of a hand's parts.</summary>
    public static void LoadFigernailInGame(string propName, Dictionary<string, GameObject> handParts)
    {
        if (handParts == null)
        {
            return;
        }
        for (int i = 1; i <= 5; i++)
        {
            GameObject nail;
            if (handParts.TryGetValue("fingernail0" + i, out nail))
            {
                PaintNail(nail, propName);
            }
        }
    }

    private static void PaintNail(GameObject nail, string propName)
    {
        if (nail == null)
        {
            return;
        }
        nail.active = true;
        Material material = PropMaterial(propName);
        if (material != null && nail.renderer != null)
        {
            nail.renderer.material = material;
        }
    }

    private static Material PropMaterial(string name)
    {
        Material material = AssetsLoader.CoomonRes.Materials != null ? AssetsLoader.CoomonRes.Materials[name] as Material : null;
        if (material == null)
        {
            Log("道具材质没有加载：" + name);
        }
        return material;
    }

    /// <summary>
    /// The voice of a player who sits down: the first of the two voices of that sex (男声一/男声二,
    /// 女声一/女声二) nobody at the table uses yet; the second one when both are taken.
    /// </summary>
    public static HuMenSoundEnum InitHumenSound(bool isBoy, HuMenSoundEnum[] voicesAtTable)
    {
        HuMenSoundEnum first = isBoy ? HuMenSoundEnum.男声一 : HuMenSoundEnum.女声一;
        HuMenSoundEnum second = isBoy ? HuMenSoundEnum.男声二 : HuMenSoundEnum.女声二;
        if (voicesAtTable == null || Array.IndexOf(voicesAtTable, first) < 0)
        {
            return first;
        }
        return second;
    }
    #endregion

    #region 更新包
    /// <summary>
    /// Unpacks a zip update package into the directory, overwriting files. Throws when the file is
    /// not a zip.
    /// </summary>
    public static void UnzipItem(string zipFile, string destDirectory)
    {
        using (ZipArchive archive = ZipFile.OpenRead(zipFile))
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                string name = entry.FullName.Replace('\\', '/');
                string target = Path.Combine(destDirectory, name);
                if (name.EndsWith("/"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                string dir = Path.GetDirectoryName(target);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                entry.ExtractToFile(target, true);
            }
        }
    }
    #endregion
}
