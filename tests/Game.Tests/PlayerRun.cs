using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

// Runs one of the player's scripts (player/scripts/NAME) in-process, from a fresh start of the program: the engine and
// server stand-ins are reset by the player, the program's own static state here (a heartbeat thread left running
// stopped first), as a new process would have it.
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

    /// <summary>Runs the script; returns the player's exit code (0 = every `expect` held) and what the program printed.</summary>
    public static (int Code, string Output) Script(string name, string prefsPath = null)
    {
        string root = RepoRoot;
        Directory.SetCurrentDirectory(root);
        Program.StopHeartbeat();
        foreach (var type in typeof(GlobalClass).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            if (type.TypeInitializer != null && type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(f => !f.IsLiteral))
                type.TypeInitializer.Invoke(null, null);
        int code = Program.Run(Path.Combine(root, "player", "scripts", name), prefsPath);
        return (code, Program.ProgramOutput);
    }

    /// <summary>How many times the run printed TEXT (e.g. a request sent: "main=302 assistant=117 ").</summary>
    public static int Count(string output, string text) =>
        System.Text.RegularExpressions.Regex.Matches(output, System.Text.RegularExpressions.Regex.Escape(text)).Count;
}
