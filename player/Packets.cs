// Hall packets for `server MAIN ASSIST Type {json}`: fills the project's struct from JSON, packs it with the project's
// own DataParse.DataPackage behind a MessageStruct.NetMessageHead, and reads the head of what the client sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using LitJson;

namespace Player
{
    public static class Packets
    {
        /// <summary>
        /// Size of the packed MessageStruct.NetMessageHead: Build counts it into uMessageSize, and
        /// Describe takes this many leading bytes as the head.
        /// </summary>
        const int HeadSize = 20;

        /// <summary>
        /// The one-parameter generic DataPackage is found once here, so PackStruct can close it
        /// over a struct type that is known only when a command names it.
        /// </summary>
        static readonly MethodInfo DataPackage = typeof(DataParse).GetMethods()
            .First(x => x.Name == "DataPackage" && x.IsGenericMethodDefinition && x.GetParameters().Length == 1);

        /// <summary>The struct type named (by name, full name or nested name like MessageStruct.PlayerList).</summary>
        public static Type StructType(string name)
        {
            // Classes, enums and primitives of the same name are dropped. Named prefers full-name
            // matches, so two nested types both called PlayerList only clash when written by their
            // short name.
            var found = GameTypes.Named(name).Where(t => t.IsValueType && !t.IsEnum && !t.IsPrimitive).ToList();
            if (found.Count == 0) throw new ArgumentException($"no struct named {name} in the Game assembly");
            if (found.Count > 1)
                throw new ArgumentException($"{name} is ambiguous: " + string.Join(", ", found.Select(t => t.FullName.Replace('+', '.'))));
            return found[0];
        }

        /// <summary>Head + body, Base64: body = each JSON object (or the one object) packed as `type` back to back.</summary>
        public static string Build(int main, int assistant, Type type, string json)
        {
            var body = new List<byte>();
            if (type != null)
            {
                // Blank JSON gives a JsonData that is neither array nor object, so the else branch
                // packs one all-zero struct. A JSON array such as [{},{}] packs two structs back
                // to back.
                JsonData data = string.IsNullOrWhiteSpace(json) ? new JsonData() : JsonMapper.ToObject(json);
                if (data.IsArray)
                    for (int i = 0; i < data.Count; i++) body.AddRange(Pack(type, Fill(type, data[i])));
                else body.AddRange(Pack(type, Fill(type, data.IsObject ? data : null)));
            }
            // With no type, the body is empty and the packet is the head alone.
            return Build(main, assistant, body.ToArray());
        }

        /// <summary>A hall packet as the server sends it: the 20-byte NetMessageHead and the body, Base64.</summary>
        public static string Build(int main, int assistant, byte[] body)
        {
            // The size covers head and body: a 36-byte body gives uMessageSize 56.
            byte[] head = DataParse.DataPackage(new MessageStruct.NetMessageHead
                { uMessageSize = HeadSize + body.Length, bMainID = main, bAssistantID = assistant });
            return Convert.ToBase64String(head.Concat(body).ToArray());
        }

        /// <summary>
        /// Marshalling comes first, then FillWholeStrings overwrites in place the string fields the
        /// marshaller cut short.
        /// </summary>
        static byte[] Pack(Type type, object value) => FillWholeStrings(type, value, PackStruct(type, value));

        /// <summary>A fixed-size string (ByValTStr) as long as its SizeConst goes out in full, no terminator, as the game
        /// server fills such fields; Marshal keeps only SizeConst-1 characters.</summary>
        static byte[] FillWholeStrings(Type type, object value, byte[] bytes)
        {
            var layout = type.StructLayoutAttribute;
            // Unicode and Auto layouts are written as two bytes a character; any other char set
            // goes through Encoding.Default.
            bool unicode = layout != null && (layout.CharSet == CharSet.Unicode || layout.CharSet == CharSet.Auto);
            foreach (var f in Fields(type))
            {
                var ma = f.GetCustomAttribute<MarshalAsAttribute>();
                // Only strings exactly SizeConst long are rewritten: with SizeConst 8, "ABCDEFGH"
                // is marshalled as "ABCDEFG" plus a terminator, and this puts the H back. Shorter
                // strings already fit with their terminator.
                if (ma == null || ma.Value != UnmanagedType.ByValTStr || !(f.GetValue(value) is string text) || text.Length != ma.SizeConst) continue;
                int at = (int)Marshal.OffsetOf(type, f.Name);
                byte[] chars = unicode ? System.Text.Encoding.Unicode.GetBytes(text) : System.Text.Encoding.Default.GetBytes(text);
                // The copy stops at the end of the packed bytes.
                Array.Copy(chars, 0, bytes, at, Math.Min(chars.Length, bytes.Length - at));
            }
            return bytes;
        }

        /// <summary>The project's DataParse.DataPackage&lt;T&gt;(T) for the struct type named at run time.</summary>
        static byte[] PackStruct(Type type, object value)
        {
            // Unwrapping the reflection wrapper lets callers see the error DataPackage itself
            // threw.
            try { return (byte[])DataPackage.MakeGenericMethod(type).Invoke(null, new[] { value }); }
            catch (TargetInvocationException e) when (e.InnerException != null) { throw e.InnerException; }
        }

        /// <summary>
        /// Decimal is a non-primitive value type, but it is a scalar here, not a struct to fill
        /// from a JSON object.
        /// </summary>
        static bool IsStruct(Type t) => t.IsValueType && !t.IsPrimitive && !t.IsEnum && t != typeof(decimal);

        /// <summary>
        /// Sorting by metadata token gives the fields a fixed order for the field list in error
        /// messages.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(f => f.MetadataToken);

        static int SizeConst(FieldInfo f)
        {
            var ma = f.GetCustomAttribute<MarshalAsAttribute>();
            // A zero means no fixed length, so Cut never warns for that field.
            return ma != null && ma.SizeConst > 0 ? ma.SizeConst : 0;
        }

        /// <summary>The struct filled from a JSON object: keys are field names (any case); missing fields stay zero.</summary>
        static object Fill(Type t, JsonData obj)
        {
            // A new struct starts with every field zeroed, and arrays start null.
            object o = Activator.CreateInstance(t);
            if (obj == null) return o;
            var keys = ((IDictionary)obj).Keys.Cast<string>().ToList();
            foreach (var key in keys)
            {
                // An exact name wins over a case-insensitive one, so with fields id and ID, the
                // key ID picks ID.
                var f = Fields(t).FirstOrDefault(x => x.Name == key) ?? Fields(t).FirstOrDefault(x => string.Equals(x.Name, key, StringComparison.OrdinalIgnoreCase));
                if (f == null) throw new ArgumentException($"{t.Name} has no field {key}; its fields: " + string.Join(", ", Fields(t).Select(x => x.Name)));
                f.SetValue(o, Value(f.FieldType, obj[key], SizeConst(f), f.GetValue(o), $"{t.Name}.{f.Name}"));
            }
            return o;
        }

        static object Value(Type ft, JsonData j, int size, object current, string where)
        {
            // A JSON null leaves the field as it already was.
            if (j == null) return current;
            // A non-string JSON value goes into a string field as its JSON text: 5 becomes "5".
            if (ft == typeof(string)) return j.IsString ? (string)j : j.ToJson();
            if (ft.IsArray)
            {
                var et = ft.GetElementType();
                // The existing array only supplies starting values for nested elements; the result
                // takes the JSON's length, not the old array's.
                Array arr = current as Array ?? Array.CreateInstance(et, size);
                if (j.IsString)
                {
                    string s = (string)j;
                    if (et == typeof(char)) return Cut(s.ToCharArray(), size, where);
                    // "abc" fills a byte[] with its 3 UTF-8 bytes.
                    if (et == typeof(byte)) return Cut(Encoding.UTF8.GetBytes(s), size, where);
                    throw new ArgumentException($"{where}: a string can't fill a {et.Name}[]");
                }
                if (!j.IsArray) throw new ArgumentException($"{where}: needs a JSON array or string");
                var items = Array.CreateInstance(et, j.Count);
                for (int i = 0; i < j.Count; i++)
                    items.SetValue(Value(et, j[i], 0, i < arr.Length ? arr.GetValue(i) : null, $"{where}[{i}]"), i);
                return Cut(items, size, where);
            }
            if (IsStruct(ft))
            {
                if (!j.IsObject) throw new ArgumentException($"{where}: needs a JSON object");
                return Fill(ft, j);
            }
            object raw = Scalar(j);
            // An enum takes a name, matched in any case, or a number.
            if (ft.IsEnum) return raw is string es ? Enum.Parse(ft, es, true) : Enum.ToObject(ft, Convert.ToInt64(raw, CultureInfo.InvariantCulture));
            if (ft == typeof(char)) return raw is string cs ? (cs.Length > 0 ? cs[0] : '\0') : (char)Convert.ToInt32(raw, CultureInfo.InvariantCulture);
            // Any nonzero number makes a bool true.
            if (ft == typeof(bool) && !(raw is bool)) return Convert.ToInt64(raw, CultureInfo.InvariantCulture) != 0;
            // Convert rounds and range-checks: 3.5 into an int gives 4, and 300 into a byte throws
            // OverflowException.
            return Convert.ChangeType(raw, ft, CultureInfo.InvariantCulture);
        }

        static object Scalar(JsonData j)
        {
            if (j.IsString) return (string)j;
            if (j.IsBoolean) return (bool)j;
            // Int is tested before long, so a small number arrives as an int and converts without
            // loss.
            if (j.IsInt) return (int)j;
            if (j.IsLong) return (long)j;
            if (j.IsDouble) return (double)j;
            // Objects and arrays have no scalar form and are rejected with their JSON text.
            throw new ArgumentException("not a scalar: " + j.ToJson());
        }

        /// <summary>The array as given: DataParse.DataPackage pads it to SizeConst or cuts it, here with a warning.</summary>
        static Array Cut(Array items, int size, string where)
        {
            // The array is still returned whole. The warning goes through Say, so expect never
            // matches it.
            if (size > 0 && items.Length > size) Output.Say($"[player] {where}: {items.Length} elements cut to {size}");
            return items;
        }

        /// <summary>"main=1 assistant=2 body=36 bytes" for a Base64 hall packet, or null when it isn't one.</summary>
        public static string Describe(string base64)
        {
            byte[] bytes;
            // Text that is not Base64 is not a packet, so the caller gets null instead of an
            // exception.
            try { bytes = Convert.FromBase64String(base64); }
            catch (FormatException) { return null; }
            if (bytes.Length < HeadSize) return null;
            var head = DataParse.AnalysisData<MessageStruct.NetMessageHead>(bytes.Take(HeadSize).ToArray());
            int size = head.uMessageSize, main = head.bMainID, assistant = head.bAssistantID;
            // A head whose size disagrees with the real byte count is noted instead of rejected.
            string note = size == bytes.Length ? "" : $" (head says size {size})";
            // Only bodies of 1 to 64 bytes are dumped: a 3-byte body shows as ": 01 02 03".
            string hex = bytes.Length - HeadSize > 0 && bytes.Length - HeadSize <= 64
                ? ": " + BitConverter.ToString(bytes, HeadSize).Replace('-', ' ') : "";
            return $"main={main} assistant={assistant} body={bytes.Length - HeadSize} bytes{note}{hex}";
        }

    }
}
