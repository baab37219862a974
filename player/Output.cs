// The player's console output: what the program prints (logs, requests) is kept so `expect` can look for it;
// the player's own lines (commands, notices, GUI dumps) go straight out and are not kept.
using System;
using System.IO;
using System.Text;

namespace Player
{
    internal static class Output
    {
        static TextWriter raw;
        static readonly StringBuilder seen = new StringBuilder();

        /// <summary>Routes Console.Out through a writer that keeps a copy of everything the program writes.</summary>
        public static string Text { get { lock (seen) return seen.ToString(); } }

        public static void Install()
        {
            lock (seen) seen.Clear();
            if (Console.Out is Tee) return;
            Console.OutputEncoding = new UTF8Encoding(false);
            raw = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true };
            Console.SetOut(new Tee());
        }

        /// <summary>A line of the player's own (not searched by expect).</summary>
        public static void Say(string line) { lock (seen) raw.WriteLine(line); }

        /// <summary>A line the program produced (searched by expect).</summary>
        public static void Program(string line) => Console.Out.WriteLine(line);

        public static bool Seen(string text) { lock (seen) return seen.ToString().Contains(text); }

        sealed class Tee : TextWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char value) { lock (seen) { seen.Append(value); raw.Write(value); } }
            public override void Write(string value) { lock (seen) { seen.Append(value); raw.Write(value); } }
            public override void WriteLine(string value) { lock (seen) { seen.Append(value).Append('\n'); raw.WriteLine(value); } }
            public override void Flush() => raw.Flush();
        }
    }
}
