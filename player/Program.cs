// The player: does what the Unity player does for these scripts. It holds the scene table (scenes.txt), runs frames
// and reads a script of commands (see Usage), printing the log, each request the client sends and the GUI when asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Player;
using SmartFoxServerStandIn;
using UnityEngine;

public static class Program
{
    const string Usage = @"usage: player SCRIPT [PREFS]
PREFS: the PlayerPrefs file, kept from one run to the next (without it a run starts with empty PlayerPrefs of its own)
Script commands, one a line (# starts a comment):
  scene NAME                 load a scene of the scene table (scenes.txt) at once
  frames N                   run N frames
  waitfor SECONDS TEXT       run frames in real time until TEXT is printed or shown (at most SECONDS); fails the run like expect
  wait SECONDS               run frames until that much game time has passed
  click TEXT                 the next GUI pass's first button/toggle whose text, image or style name is TEXT is clicked; one frame
  rightclick TEXT            the same with the right mouse button (Event.current.button 1)
  type N TEXT                the next pass's N-th text/password field (0-based; or the name given by SetNextControlName) gets TEXT; one frame
  key KEYNAME                a KeyCode (Return, Escape, A...) is pressed: Event.current KeyDown in the GUI pass, Input.GetKeyDown; one frame
  clickobj NAME              an active GameObject gets OnPress(true), OnMouseDown, OnPress(false), OnMouseUp, OnMouseUpAsButton, OnClick
  send OBJ METHOD [ARG|@PATH] SendMessage to an active object, as the scene's wiring (NGUI notify, animation event) would;
                             OBJ with spaces: `send UI Root | Method`; one frame
  http serve HOST PORT FOLDER   the update server stand-in serves FOLDER's files over http on HOST:PORT (127.0.0.1 only)
  objects NAME               print the active children of the active object NAME (texture, text); expect searches them too;
                             `objects PREFIX*`: the active root objects whose name starts with PREFIX
  show PATH                  print the NGUI widgets (sprite names, label texts, panels) and colliders on PATH and its children
  gui                        print the last GUI pass (and the text of active NGUI labels)
  server listen HOST PORT    the game server accepts connections there
  server login ok [NAME]     | server rooms NAME... | server join ROOM
  server MAIN ASSIST [Type [JSON]]   a hall packet: the struct Type filled from a JSON object (or [ {...}, ... ] back to back)
  server json {...}          an extension response in json format
  server raw BASE64          a hall packet given whole (head and body, Base64)
  expect TEXT                stop with exit code 1 unless TEXT was printed by the program or shows in the last GUI pass
  echo TEXT                  print TEXT";

    /// <summary>
    /// Directory of the script being run, set from its full path by RunScript. FindSceneTable looks
    /// here first for scenes.txt, and `http serve` resolves a relative folder against it. It stays
    /// "." until a run starts.
    /// </summary>
    static string scriptDir = ".";

    /// <summary>
    /// Returns 2 when no script is given or the file does not exist. Otherwise it returns the exit
    /// code of the script run.
    /// </summary>
    public static int Main(string[] args)
    {
        // Install has to come first, because Say writes through the raw stdout writer that Install
        // creates.
        Output.Install();
        if (args.Length < 1 || !File.Exists(args[0]))
        {
            // With no arguments the usage text is printed. With a path that is not a file, only
            // that path is reported.
            Output.Say(args.Length < 1 ? Usage : "[player] no script file " + args[0]);
            return 2;
        }
        // The optional second argument is the PlayerPrefs file. Null makes RunScript use a fresh
        // temporary file, so runs do not share prefs.
        return Run(args[0], args.Length > 1 ? args[1] : null);
    }

    /// <summary>What the program printed in the last run (searched by expect).</summary>
    public static string ProgramOutput => Output.Text;

    /// <summary>Runs a script from a fresh start of the engine and the server stand-in (used by Main and the tests).</summary>
    public static int Run(string scriptPath, string prefsPath)
    {
        // The finally stops the heartbeat thread even when an exception escapes RunScript, for
        // example from reading the scene table. Per-line errors are already turned into exit codes
        // inside RunScript.
        try { return RunScript(scriptPath, prefsPath); }
        finally { StopHeartbeat(); }
    }

    /// <summary>
    /// The program's heartbeat thread (CommonParent.StartHeart, started after the hall login) runs for the program's
    /// life: it ends with the run, as it would with the process.
    /// </summary>
    static void StopHeartbeat()
    {
        // Reads the private static field Heartthread by reflection. The value is null when the
        // heartbeat was never started, such as in a run with no hall login.
        var thread = typeof(CommonParent).GetField("Heartthread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) as System.Threading.Thread;
        if (thread == null) return;
        thread.Abort();
        // Join waits until the aborted thread has really ended, so the next run in the same
        // process does not see it.
        thread.Join();
    }

    static int RunScript(string scriptPath, string prefsPath)
    {
        // Install clears the captured program text on every call. Because of this, expect and
        // waitfor only see output from this run.
        Output.Install();
        EngineHost.Reset();
        // The scene table is emptied before it is reloaded, so scenes from an earlier run cannot
        // be loaded in this one.
        EngineHost.Scenes.Clear();
        GameServer.Reset();
        HttpFolderServerStandIn.HttpFolderServer.Stop();
        // Each run starts with empty PlayerPrefs of its own unless the caller names a file.
        EngineHost.PlayerPrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "player-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        // Taking the directory of the full path makes a bare relative script name resolve to the
        // current directory instead of an empty string.
        scriptDir = Path.GetDirectoryName(Path.GetFullPath(scriptPath));
        string table = FindSceneTable();
        // Without a table, the run still goes on, but any `scene` command has nothing to load.
        if (table != null) Scenes.Load(table);
        else Output.Say("[player] no scenes.txt found next to the script or the player");
        // Every request the client sends reaches OnRequest, which prints it as program output that
        // expect can search.
        GameServer.RequestSent += OnRequest;

        var lines = File.ReadAllLines(scriptPath);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            // Only whole lines whose first non-blank character is # are comments. A # later in a
            // line is kept as part of the command text.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // The command is echoed with Say, so it never counts as program output for expect.
            // Otherwise `expect X` would always match its own echoed line.
            Output.Say("> " + line);
            int rc;
            // This calls the one-line Run overload: -1 means go on, and 0 or more ends the run.
            try { rc = Run(line); }
            catch (Exception e)
            {
                // Exceptions raised through reflection arrive wrapped. The inner exception is
                // reported because it is the one with the meaningful type and message.
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                // The line number is 1-based, i + 1, to match the script file as an editor shows
                // it.
                Output.Say($"[player] line {i + 1}: {e.GetType().Name}: {e.Message}");
                // Any exception thrown by a command ends the run with exit code 2, the same code
                // as a bad invocation.
                rc = 2;
            }
            if (rc >= 0) return rc;
        }
        return 0;
    }

    static string FindSceneTable()
    {
        string exeDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        // Search order: the script's folder, then the player executable's folder, then a player
        // folder under the current directory. The first scenes.txt found wins.
        foreach (var dir in new[] { scriptDir, exeDir, Path.Combine(Environment.CurrentDirectory, "player") })
        {
            string p = Path.Combine(dir, "scenes.txt");
            if (File.Exists(p)) return p;
        }
        return null;
    }

    /// <summary>Runs one command; a result >= 0 ends the run with that exit code.</summary>
    static int Run(string line)
    {
        // Command names are matched case-sensitively, and whatever follows the first word is
        // passed on trimmed as rest.
        string cmd = Word(line, out string rest);
        switch (cmd)
        {
            case "echo":
                Output.Say(rest);
                return -1;
            case "scene":
                EngineHost.LoadScene(rest);
                return -1;
            case "frames":
                return Frames(int.Parse(rest));
            case "wait":
            {
                // The target is measured in game time (Time.time), not wall-clock time. The
                // invariant culture makes "0.5" parse with a dot on any machine.
                float until = Time.time + float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture);
                // The 1e-4 tolerance keeps float rounding in the summed frame times from adding an
                // extra frame. For example, `wait 1` from Time.time 0 stops once Time.time reaches
                // 0.9999.
                while (Time.time < until - 1e-4f)
                {
                    int rc = Frames(1);
                    if (rc >= 0) return rc;
                }
                return -1;
            }
            case "waitfor":
            {
                // real downloads and other threads' work arrive in wall-clock time: frames with short real pauses
                string secs = Word(rest, out string text);
                var until = DateTime.UtcNow.AddSeconds(double.Parse(secs, System.Globalization.CultureInfo.InvariantCulture));
                // Output.Seen searches everything printed since the run began. So text printed
                // before this command satisfies waitfor at once, without running a frame.
                while (!(Output.Seen(text) || GuiLines().Any(l => l.Contains(text))))
                {
                    // The deadline is checked before each frame. A text that never appears costs
                    // at most about SECONDS of wall time plus one frame.
                    if (DateTime.UtcNow > until)
                    {
                        Output.Say($"[expect] FAILED: \"{text}\" did not appear within {secs} s");
                        return 1;
                    }
                    int rc = Frames(1);
                    if (rc >= 0) return rc;
                    // The 20 ms pause lets other threads, such as downloads and the socket server,
                    // make progress between frames.
                    System.Threading.Thread.Sleep(20);
                }
                Output.Say($"[expect] ok: {text}");
                return -1;
            }
            case "click":
            case "rightclick":
            {
                // Button 1 is what Event.current reports for a right click, and 0 for a left
                // click. The click is queued for the GUI pass of the next frame.
                GuiRecorder.Click(rest, cmd == "rightclick" ? 1 : 0);
                int rc = Frames(1);
                // A miss only prints a notice. The run continues with the frame's own code, so a
                // later expect decides whether it fails.
                if (GuiRecorder.LastClickHit == false) Output.Say($"[player] click: nothing named \"{rest}\" to click in the GUI pass");
                return rc;
            }
            case "type":
            {
                string field = Word(rest, out string text);
                // A numeric field is taken as a 0-based index. Any other word is taken as a
                // control name, so a control named with digits cannot be addressed by name.
                if (int.TryParse(field, out int n)) GuiRecorder.Type(n, text);
                else GuiRecorder.Type(field, text);
                int rc = Frames(1);
                if (GuiRecorder.LastTypesMissed.Count > 0) Output.Say($"[player] type: no field {field} in the GUI pass");
                return rc;
            }
            case "key":
            {
                KeyCode k = ParseKey(rest);
                EngineHost.PressKey(k);
                return Frames(1);
            }
            case "send":
            {
                // what the scene's wiring (an NGUI button's notify target, an animation event) would call
                string obj = rest.Contains("|") ? rest.Substring(0, rest.IndexOf('|')).Trim() : Word(rest, out _);
                // For `send Panel Show hello`, obj is "Panel" and after is "Show hello". Then
                // method is "Show" and arg is "hello"; arg may itself contain spaces.
                string after = rest.Contains("|") ? rest.Substring(rest.IndexOf('|') + 1).Trim() : rest.Substring(obj.Length).Trim();
                string method = Word(after, out string arg);
                var go = GameObject.Find(obj);
                if (go == null) { Output.Say($"[player] send: no active object {obj}"); return 2; }
                if (arg.StartsWith("@"))
                {
                    // `@PATH`: the object at PATH is the argument (an NGUI button message passes its own object)
                    var argObject = GameObject.Find(arg.Substring(1));
                    if (argObject == null) { Output.Say($"[player] send: no active object {arg.Substring(1)}"); return 2; }
                    // RequireReceiver makes a missing method on the object an error, so a typo in
                    // METHOD does not pass silently.
                    go.SendMessage(method, argObject, SendMessageOptions.RequireReceiver);
                }
                else if (arg.Length > 0) go.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
                else go.SendMessage(method, SendMessageOptions.RequireReceiver);
                // The frame after the message lets the effects of the call run before the next
                // command.
                return Frames(1);
            }
            case "http":
            {
                // http serve HOST PORT FOLDER: the update server stand-in
                var a = rest.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (a.Length != 4 || a[0] != "serve") { Output.Say("[player] usage: http serve HOST PORT FOLDER"); return 2; }
                // A rooted path is used as given. A relative one is taken from the script's folder
                // when that folder exists there, and otherwise from the current directory.
                string folder = Path.IsPathRooted(a[3]) ? a[3] : Directory.Exists(Path.Combine(scriptDir, a[3])) ? Path.Combine(scriptDir, a[3]) : Path.GetFullPath(a[3]);
                HttpFolderServerStandIn.HttpFolderServer.Start(a[1], int.Parse(a[2]), folder);
                return -1;
            }
            case "objects":
            {
                if (rest.EndsWith("*"))
                {
                    // `objects PREFIX*`: every active root object whose name starts with PREFIX (cards made at run time)
                    string prefix = rest.TrimEnd('*');
                    // The listing replaces the previous objects or show result, and expect
                    // searches it until the next such command.
                    objectLines = new List<string>();
                    foreach (var root in EngineHost.SceneObjects())
                        if (root.transform.parent == null && root.activeInHierarchy && root.name.StartsWith(prefix))
                        {
                            // A matching root gets two spaces of indent, and its active children
                            // start at four.
                            objectLines.Add(ObjectLine(root.transform, "  "));
                            objectLines.AddRange(ObjectLines(root.transform, "    "));
                        }
                    foreach (var l in objectLines) Output.Say(l);
                    return -1;
                }
                var go = GameObject.Find(rest);
                // an object that isn't active (a hidden button) is a result too: `[obj] NAME (not active)`
                objectLines = go == null ? new List<string> { $"  [obj] {rest} (not active)" } : ObjectLines(go.transform, "  ");
                foreach (var l in objectLines) Output.Say(l);
                return -1;
            }
            case "show":
            {
                var go = GameObject.Find(rest);
                if (go == null) { Output.Say($"[player] show: no active object {rest}"); return 2; }
                // show also sets objectLines, so expect can match widget states such as "UISprite
                // X on".
                objectLines = WidgetLines(go.transform, rest);
                foreach (var l in objectLines) Output.Say(l);
                return -1;
            }
            case "clickobj":
                // Unlike click, clickobj sends its messages at once and runs no frame.
                ClickObject(rest);
                return -1;
            case "gui":
                // The listing is rebuilt now from the last recorded GUI pass and the labels
                // currently in the scene.
                foreach (var l in GuiLines()) Output.Say(l);
                return -1;
            case "server":
                Server(rest);
                return -1;
            case "expect":
                // Three sources are searched: all program output of the run, a freshly built GUI
                // listing, and the last objects or show listing.
                if (Output.Seen(rest) || GuiLines().Any(l => l.Contains(rest)) || objectLines.Any(l => l.Contains(rest)))
                {
                    Output.Say($"[expect] ok: {rest}");
                    return -1;
                }
                Output.Say($"[expect] FAILED: \"{rest}\" was neither printed nor shown in the last GUI pass");
                // Exit code 1 marks a failed expectation, unlike code 2, which marks a script or
                // usage error.
                return 1;
            default:
                // The ArgumentException is caught in RunScript, which reports it with its line
                // number and ends the run with code 2.
                throw new ArgumentException("unknown command: " + cmd);
        }
    }

    /// <summary>
    /// Splits off the first space- or tab-separated word. For example, "waitfor 5 Hello world"
    /// gives "waitfor" with rest "5 Hello world". Input with no separator gives the whole string
    /// and an empty rest.
    /// </summary>
    static string Word(string s, out string rest)
    {
        s = s.Trim();
        int sp = s.IndexOfAny(new[] { ' ', '\t' });
        if (sp < 0) { rest = ""; return s; }
        rest = s.Substring(sp + 1).Trim();
        return s.Substring(0, sp);
    }

    static int Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            // An exception inside a frame does not stop the loop. The next frame still runs.
            try { EngineHost.Frame(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                // The exception is written as program output, so `expect [exception]` can find it.
                // The full stack trace goes to stderr only.
                Output.Program($"[exception] frame {Time.frameCount}: {e.GetType().Name}: {e.Message}");
                Console.Error.WriteLine(e);
            }
            // A quit request is checked after every frame and ends the run with exit code 0.
            if (Application.quitRequested)
            {
                Output.Say("[player] the program asked to quit (Application.Quit)");
                return 0;
            }
        }
        return -1;
    }

    static KeyCode ParseKey(string name)
    {
        // A single digit maps to the Alpha key names, so "1" becomes Alpha1. Enum.Parse ignores
        // case, and an unknown name throws, which ends the run with code 2.
        if (name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    // ------------------------------------------------------------------ objects
    static List<string> objectLines = new List<string>();

    /// <summary>The active children of an object, indented, with their texture and text when they show one.</summary>
    static List<string> ObjectLines(Transform t, string indent)
    {
        // Recursion adds two spaces of indent per level. An inactive child is skipped together
        // with its whole subtree.
        var lines = new List<string>();
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            lines.Add(ObjectLine(child, indent));
            lines.AddRange(ObjectLines(child, indent + "  "));
        }
        return lines;
    }

    static string ObjectLine(Transform child, string indent)
    {
        string line = indent + "[obj] " + child.name;
        var r = Own<Renderer>(child);
        // The texture name comes from the object's own renderer material only, not from a child's.
        if (r != null && r.material.mainTexture != null) line += " tex=" + r.material.mainTexture.name;
        var tm = Own<TextMesh>(child);
        var st = Own<SpriteText>(child);
        // A TextMesh text is preferred over a SpriteText text when an object holds both.
        string text = tm != null ? tm.text : st != null ? st.Text : null;
        // Newlines are escaped so each object stays on one output line and expect can match across
        // the text.
        if (!string.IsNullOrEmpty(text)) line += " text=" + text.Replace("\n", "\\n");
        return line;
    }

    /// <summary>A component the object holds (looking does not create one, even on a placeholder).</summary>
    static T Own<T>(Transform t) where T : Component =>
        t.GetComponentsInChildren<T>(true).FirstOrDefault(c => c.transform == t);

    /// <summary>The NGUI widgets on an object and its active children: sprite names, label texts, panels, colliders.</summary>
    static List<string> WidgetLines(Transform t, string path)
    {
        var lines = new List<string>();
        // on and off report each component's enabled flag, which can differ from whether its
        // object is active.
        string on(bool b) => b ? "on" : "off";
        var sprite = Own<UISprite>(t);
        if (sprite != null) lines.Add($"  [show] {path}: UISprite {sprite.spriteName} {on(sprite.enabled)}");
        var label = Own<UILabel>(t);
        if (label != null) lines.Add($"  [show] {path}: UILabel \"{label.text}\" {on(label.enabled)}");
        var panel = Own<UIPanel>(t);
        if (panel != null) lines.Add($"  [show] {path}: UIPanel {on(panel.enabled)}");
        var collider = Own<Collider>(t);
        if (collider != null) lines.Add($"  [show] {path}: collider {on(collider.enabled)}");
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) lines.AddRange(WidgetLines(child, path + "/" + child.name));
        return lines;
    }

    static void ClickObject(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) { Output.Say($"[player] clickobj: no active object named {name}"); return; }
        // the mouse reaches an object only through an enabled collider (the raycast's hit)
        var collider = Own<Collider>(go.transform);
        // An object with no collider is still clicked. Only a collider that is present and
        // disabled blocks the click.
        if (collider != null && !collider.enabled) { Output.Say($"[player] clickobj: {name} has its collider disabled, not clicked"); return; }
        // What the engine (OnMouse*) and NGUI's camera (OnPress/OnClick, which also runs UIEventListener.onClick) send.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    // ------------------------------------------------------------------ GUI
    static List<string> GuiLines()
    {
        var lines = new List<string>();
        var pass = GuiRecorder.LastPass;
        // The header records the frame and scene the listing belongs to, even when the pass
        // recorded no items.
        lines.Add($"[gui] frame {Time.frameCount}, scene {EngineHost.CurrentScene}: {pass.Count} item(s)");
        lines.AddRange(pass.Select(item => item.ToString()));
        // the NGUI labels and the 3D table's texts
        foreach (var root in EngineHost.SceneObjects())
            if (root.transform.parent == null && root.activeInHierarchy)
            {
                // Only enabled labels with text are listed. SpriteText and TextMesh below are
                // listed whenever they hold text.
                foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
                    if (label.enabled && !string.IsNullOrEmpty(label.text))
                        lines.Add($"  [UILabel {label.gameObject.name}] {label.text.Replace("\n", "\\n")}");
                foreach (SpriteText st in root.GetComponentsInChildren<SpriteText>())
                    if (!string.IsNullOrEmpty(st.Text)) lines.Add($"  [SpriteText {st.gameObject.name}] {st.Text.Replace("\n", "\\n")}");
                foreach (TextMesh tm in root.GetComponentsInChildren<TextMesh>())
                    if (!string.IsNullOrEmpty(tm.text)) lines.Add($"  [TextMesh {tm.gameObject.name}] {tm.text.Replace("\n", "\\n")}");
            }
        return lines;
    }


    // ------------------------------------------------------------------ server
    static readonly Regex CmdRe = new Regex(@"\bcmd=(\S+)");

    static void OnRequest(string line)
    {
        string note = null;
        // Only extension requests in str format carry a cmd= value worth describing. Other
        // requests are printed as they are.
        if (line.StartsWith("xt ") && line.Contains(" type=str"))
        {
            var m = CmdRe.Match(line);
            // Packets.Describe turns the cmd value into a readable note that is appended after
            // "=>".
            if (m.Success) note = Packets.Describe(m.Groups[1].Value);
        }
        // Printing through Output.Program makes `[sent] ...` searchable by expect and waitfor.
        Output.Program("[sent] " + line + (note != null ? "  => " + note : ""));
    }

    static void Server(string args)
    {
        string sub = Word(args, out string rest);
        bool ok;
        switch (sub)
        {
            case "listen":
            {
                // The first word is the host and the rest is the port, which int.Parse rejects if
                // it is not a number.
                string host = Word(rest, out string port);
                GameServer.Listen(host, int.Parse(port));
                // listen returns before the delivery check, because it sends nothing to a client.
                return;
            }
            case "login":
            {
                string result = Word(rest, out string more);
                // Only the `ok` result is accepted. NAME is optional and passed as null when
                // absent.
                if (result == "ok") ok = GameServer.SendLogin(true, "", more.Length > 0 ? more : null);
                else throw new ArgumentException("server login ok [NAME]");
                break;
            }
            case "rooms": ok = GameServer.SendRoomList(rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); break;
            case "join": ok = GameServer.SendJoinRoom(rest); break;
            case "json": ok = GameServer.SendExtension(rest, "json"); break;
            case "raw": ok = GameServer.SendPacket(rest); break;
            default:
            {
                // Any other subcommand must be a number, the hall main id, or int.Parse throws and
                // the run ends with code 2. For example, `server 1 2 PlayerList {...}` gives main
                // 1, assistant 2, type PlayerList, and the JSON text.
                int main = int.Parse(sub);
                string assistText = Word(rest, out string typeAndJson);
                int assistant = int.Parse(assistText);
                string typeName = Word(typeAndJson, out string json);
                // Without a type name, the packet is built with a null type.
                Type type = typeName.Length > 0 ? Packets.StructType(typeName) : null;
                ok = GameServer.SendPacket(Packets.Build(main, assistant, type, json));
                break;
            }
        }
        // An undelivered packet only prints a notice. The script goes on.
        if (!ok) Output.Say("[player] server: nothing delivered (no connected client)");
    }
}
