using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Runs one of the player's scripts (player/scripts/NAME) in-process, from a fresh start of the program: the engine and
// server stand-ins are reset by the player, the program's own static state here, as a new process would have it.
// Below, the helpers more than one test file draws on (`using static PlayerRun;`).
public static class PlayerRun
{
    public static string RepoRoot => FindRoot();

    static string FindRoot([CallerFilePath] string thisFile = "")
    {
        foreach (var start in new[] { Path.GetDirectoryName(thisFile), AppDomain.CurrentDomain.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Game.sln"))) return dir.FullName;
        throw new InvalidOperationException("Game.sln not found above the tests' source or binaries");
    }

    /// <summary>Runs the script; checks that every `expect` held (exit code 0) and no exception was printed, and returns what the program printed.</summary>
    public static string Script(string name, string prefsPath = null)
    {
        string root = RepoRoot;
        Directory.SetCurrentDirectory(root);
        foreach (var type in typeof(GlobalClass).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            if (type.TypeInitializer != null && type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(f => !f.IsLiteral))
                type.TypeInitializer.Invoke(null, null);
        int code = Program.Run(Path.Combine(root, "player", "scripts", name), prefsPath);
        string log = Program.ProgramOutput;
        Assert.True(code == 0, log);
        Assert.DoesNotContain("Exception", log);
        return log;
    }

    /// <summary>How many times the run printed TEXT (e.g. a request sent: "main=302 assistant=117 ").</summary>
    public static int Count(string output, string text) =>
        System.Text.RegularExpressions.Regex.Matches(output, System.Text.RegularExpressions.Regex.Escape(text)).Count;

    /// <summary>Requests the client sent (the player prints them as "[sent] ... => main=M assistant=A ...").</summary>
    public static int Sent(string output, int main, int assistant) => Count(output, $"=> main={main} assistant={assistant} ");

    /// <summary>A message body as the server sends it: the structs packed by DataParse one after another.</summary>
    public static byte[] Pack<T>(params T[] items) where T : struct => items.SelectMany(i => DataParse.DataPackage(i)).ToArray();

    /// <summary>A packet as the server sends it in the "str" format: the head and the body, Base64, built as the player builds them.</summary>
    public static string[] Packet<T>(T body, int main, int assistant) where T : struct =>
        new[] { "xt", "-1", Player.Packets.Build(main, assistant, DataParse.DataPackage(body)) };

    /// <summary>A char field of N as the server fills it: the text, NUL-padded (DataParse.InitCharArray).</summary>
    public static char[] Chars(string s, int n) => DataParse.InitCharArray(s.ToCharArray(), n, '\0');

    /// <summary>The names of the children of the object at PATH (what a scene script placed there).</summary>
    public static string[] Children(string path) => GameObject.Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();

    // "1w 2s 3b E C h1" -> mahjong tiles: w wan, s suo, b bing (number first), E S W N the winds,
    // C F P the dragons (中 发 白), h1..h8 the flowers; the codes DZMJ_PeiPaiQi builds.
    public static List<MaJiang> Tiles(string text)
    {
        var honours = new Dictionary<string, int>
        {
            { "E", Suite.ZiSe + 1 }, { "S", Suite.ZiSe + 2 }, { "W", Suite.ZiSe + 3 }, { "N", Suite.ZiSe + 4 },
            { "C", Suite.ShiSe + 1 }, { "F", Suite.ShiSe + 2 }, { "P", Suite.ShiSe + 3 },
        };
        var tiles = new List<MaJiang>();
        foreach (string t in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (honours.ContainsKey(t)) tiles.Add(new MaJiang(honours[t]));
            else if (t[0] == 'h') tiles.Add(new MaJiang(Suite.HuaSe + int.Parse(t.Substring(1))));
            else
            {
                int num = int.Parse(t.Substring(0, t.Length - 1));
                int suite = t.EndsWith("w") ? Suite.Wan : t.EndsWith("s") ? Suite.Suo : Suite.Bing;
                tiles.Add(new MaJiang(suite + num));
            }
        }
        return tiles;
    }

    public static MaJiang Tile(string text) { return Tiles(text)[0]; }

    public static string Text(IEnumerable<MaJiang> tiles) { return string.Join(" ", tiles.Select(m => m.ToInt())); }
}
