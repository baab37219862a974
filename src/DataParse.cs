using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 数据解析：结构体与字节数组互转、收到的 "str" 扩展消息拆包、定长字符数组、登录密码加密。
/// Structs are the [StructLayout] types of MessageStruct and the games' *DataClass; the bytes are
/// exactly what Marshal lays out for them.
/// </summary>
public static class DataParse
{
    /// <summary>Length of MessageStruct.NetMessageHead, the head of every packet.</summary>
    private const int HeadSize = 20;

    /// <summary>
    /// 结构体 → 字节数组 (Marshal.StructureToPtr). Fixed char/byte array fields that are null or
    /// not of their declared SizeConst are fitted to it first (cut, or padded with '\0'), so a
    /// caller may assign a plain <c>"abc".ToCharArray()</c>.
    /// </summary>
    public static byte[] DataPackage<T>(T data)
    {
        object boxed = FitArrays(data);
        int size = Marshal.SizeOf(boxed.GetType());
        byte[] bytes = new byte[size];
        IntPtr ptr = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.Copy(bytes, 0, ptr, size);     // padding and empty bodies go out as zeros
            Marshal.StructureToPtr(boxed, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
        }
        finally
        {
            Marshal.FreeHGlobal(ptr);
        }
        WriteCharArrays(boxed.GetType(), boxed, bytes, 0);
        return bytes;
    }

    /// <summary>
    /// 结构体 → 指定长度的字节数组: the struct's bytes cut to <paramref name="len"/>, or padded
    /// with zeros up to it. Used for bodies whose last field is only partly filled.
    /// </summary>
    public static byte[] DataPackage<T>(T data, int len)
    {
        byte[] whole = DataPackage(data);
        if (len < 0) len = 0;
        byte[] bytes = new byte[len];
        Array.Copy(whole, bytes, Math.Min(len, whole.Length));
        return bytes;
    }

    /// <summary>
    /// 字节数组 → 结构体 (Marshal.PtrToStructure). A shorter array leaves the missing trailing
    /// fields zero; extra bytes are ignored.
    /// </summary>
    public static T AnalysisData<T>(byte[] data)
    {
        return AnalysisData<T>(data, 0);
    }

    private static T AnalysisData<T>(byte[] data, int offset)
    {
        int size = Marshal.SizeOf(typeof(T));
        IntPtr ptr = Marshal.AllocHGlobal(size);
        try
        {
            byte[] buffer = new byte[size];
            if (data != null && offset < data.Length)
            {
                Array.Copy(data, offset, buffer, 0, Math.Min(size, data.Length - offset));
            }
            Marshal.Copy(buffer, 0, ptr, size);
            object boxed = Marshal.PtrToStructure(ptr, typeof(T));
            ReadCharArrays(typeof(T), boxed, buffer, 0);
            return (T)boxed;
        }
        finally
        {
            Marshal.FreeHGlobal(ptr);
        }
    }

    /// <summary>
    /// 把消息体拆成若干个同类结构体：the body is read as consecutive T's of Marshal.SizeOf(T)
    /// bytes each; a trailing part shorter than one struct is ignored. An empty body gives an
    /// empty list.
    /// </summary>
    public static List<T> ByteListToStructList<T>(byte[] data)
    {
        List<T> list = new List<T>();
        if (data == null)
        {
            return list;
        }
        int size = Marshal.SizeOf(typeof(T));
        for (int offset = 0; size > 0 && offset + size <= data.Length; offset += size)
        {
            list.Add(AnalysisData<T>(data, offset));
        }
        return list;
    }

    /// <summary>
    /// 收到的扩展消息拆包。data is the "str" extension response: a string[] whose items are
    /// {command, room id, Base64 packet} (a bare Base64 string or a byte[] packet is taken as
    /// well). Returns the 20-byte NetMessageHead; <paramref name="body"/> gets the rest (empty when
    /// the packet is only a head).
    /// </summary>
    public static byte[] ReceiveData(object data, out byte[] body)
    {
        byte[] packet;
        if (data is byte[])
        {
            packet = (byte[])data;
        }
        else
        {
            string base64;
            string[] items = data as string[];
            if (items != null)
            {
                base64 = items.Length > 2 ? items[2] : (items.Length > 0 ? items[items.Length - 1] : string.Empty);
            }
            else
            {
                base64 = data == null ? string.Empty : data.ToString();
            }
            packet = string.IsNullOrEmpty(base64) ? new byte[0] : Convert.FromBase64String(base64.Trim());
        }

        byte[] head = new byte[HeadSize];
        Array.Copy(packet, head, Math.Min(HeadSize, packet.Length));
        int bodyLength = Math.Max(0, packet.Length - HeadSize);
        body = new byte[bodyLength];
        if (bodyLength > 0)
        {
            Array.Copy(packet, HeadSize, body, 0, bodyLength);
        }
        return head;
    }

    /// <summary>
    /// 生成定长字符数组：a char[<paramref name="len"/>] holding <paramref name="source"/> (cut when
    /// longer) with the remaining places filled with <paramref name="fill"/>, ready for a
    /// ByValArray field of SizeConst = len.
    /// </summary>
    public static char[] InitCharArray(char[] source, int len, char fill)
    {
        if (len < 0) len = 0;
        char[] result = new char[len];
        int count = source == null ? 0 : Math.Min(source.Length, len);
        if (count > 0)
        {
            Array.Copy(source, result, count);
        }
        for (int i = count; i < len; i++)
        {
            result[i] = fill;
        }
        return result;
    }

    /// <summary>
    /// 登录密码加密. Nothing in the project says which hash the server expects, so this is the
    /// usual choice: the MD5 of the UTF-8 text as 32 lower-case hex digits.
    /// </summary>
    public static string Encrypt(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Returns the struct boxed, with its ByValArray fields (and those of nested structs) null or
    /// of another length replaced by arrays of exactly SizeConst elements, as Marshal.StructureToPtr
    /// requires. Setting fields on the box leaves the caller's own copy untouched.
    /// </summary>
    private static object FitArrays(object data)
    {
        if (data == null)
        {
            throw new ArgumentNullException("data");
        }
        FitArrays(data.GetType(), data);
        return data;
    }

    private static void FitArrays(Type type, object boxed)
    {
        foreach (FieldInfo field in InstanceFields(type))
        {
            Type fieldType = field.FieldType;
            if (IsPlainStruct(fieldType))
            {
                object nested = field.GetValue(boxed);
                FitArrays(fieldType, nested);
                field.SetValue(boxed, nested);
                continue;
            }
            int sizeConst = ByValArraySize(field);
            if (!fieldType.IsArray || sizeConst <= 0)
            {
                continue;
            }
            Type elementType = fieldType.GetElementType();
            Array value = (Array)field.GetValue(boxed);
            if (value == null || value.Length != sizeConst)
            {
                Array fitted = Array.CreateInstance(elementType, sizeConst);
                if (value != null)
                {
                    Array.Copy(value, fitted, Math.Min(value.Length, sizeConst));
                }
                value = fitted;
                field.SetValue(boxed, value);
            }
            if (IsPlainStruct(elementType))
            {
                for (int i = 0; i < value.Length; i++)
                {
                    object element = value.GetValue(i);
                    FitArrays(elementType, element);
                    value.SetValue(element, i);
                }
            }
        }
    }

    // Fixed char arrays (and, read, fixed strings) are written and read here by hand, at the offsets Marshal laid out: Mono's
    // marshaller copies only the low byte of each char of a Unicode char[] (and leaves the rest of
    // the field unset), and spills UTF-8 past the end of an Ansi one. Unicode arrays take two
    // bytes a char (UTF-16LE), Ansi ones one byte a char ('?' for a char above 0xFF).

    private static void WriteCharArrays(Type type, object boxed, byte[] buffer, int baseOffset)
    {
        foreach (FieldInfo field in InstanceFields(type))
        {
            Type fieldType = field.FieldType;
            int offset = baseOffset + Marshal.OffsetOf(type, field.Name).ToInt32();
            object value = field.GetValue(boxed);
            if (value == null)
            {
                continue;
            }
            if (IsPlainStruct(fieldType))
            {
                WriteCharArrays(fieldType, value, buffer, offset);
                continue;
            }
            int sizeConst = ByValArraySize(field);
            if (sizeConst <= 0)
            {
                continue;
            }
            if (fieldType == typeof(char[]))
            {
                char[] chars = (char[])value;
                int width = CharWidth(type, field);
                for (int i = 0; i < sizeConst; i++)
                {
                    char c = i < chars.Length ? chars[i] : '\0';
                    int at = offset + i * width;
                    if (at + width > buffer.Length) break;
                    if (width == 2)
                    {
                        buffer[at] = (byte)(c & 0xFF);
                        buffer[at + 1] = (byte)(c >> 8);
                    }
                    else
                    {
                        buffer[at] = c <= 0xFF ? (byte)c : (byte)'?';
                    }
                }
            }
            else if (fieldType.IsArray && IsPlainStruct(fieldType.GetElementType()))
            {
                Type elementType = fieldType.GetElementType();
                int elementSize = Marshal.SizeOf(elementType);
                Array array = (Array)value;
                for (int i = 0; i < array.Length && i < sizeConst; i++)
                {
                    WriteCharArrays(elementType, array.GetValue(i), buffer, offset + i * elementSize);
                }
            }
        }
    }

    private static void ReadCharArrays(Type type, object boxed, byte[] buffer, int baseOffset)
    {
        foreach (FieldInfo field in InstanceFields(type))
        {
            Type fieldType = field.FieldType;
            int offset = baseOffset + Marshal.OffsetOf(type, field.Name).ToInt32();
            if (IsPlainStruct(fieldType))
            {
                object nested = field.GetValue(boxed);
                ReadCharArrays(fieldType, nested, buffer, offset);
                field.SetValue(boxed, nested);
                continue;
            }
            MarshalAsAttribute marshalAs = (MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute));
            if (fieldType == typeof(string) && marshalAs != null && marshalAs.Value == UnmanagedType.ByValTStr)
            {
                // Marshal keeps SizeConst - 1 characters for a terminator; the server fills all SizeConst, up to a NUL.
                int width = CharWidth(type, field);
                int length = 0;
                while (length < marshalAs.SizeConst && (buffer[offset + length * width] != 0 || (width == 2 && buffer[offset + length * width + 1] != 0)))
                {
                    length++;
                }
                field.SetValue(boxed, (width == 2 ? Encoding.Unicode : Encoding.Default).GetString(buffer, offset, length * width));
                continue;
            }
            int sizeConst = ByValArraySize(field);
            if (sizeConst <= 0)
            {
                continue;
            }
            if (fieldType == typeof(char[]))
            {
                int width = CharWidth(type, field);
                char[] chars = new char[sizeConst];
                for (int i = 0; i < sizeConst; i++)
                {
                    int at = offset + i * width;
                    if (at + width > buffer.Length) break;
                    chars[i] = width == 2 ? (char)(buffer[at] | (buffer[at + 1] << 8)) : (char)buffer[at];
                }
                field.SetValue(boxed, chars);
            }
            else if (fieldType.IsArray && IsPlainStruct(fieldType.GetElementType()))
            {
                Type elementType = fieldType.GetElementType();
                int elementSize = Marshal.SizeOf(elementType);
                Array array = (Array)field.GetValue(boxed);
                if (array == null) continue;
                for (int i = 0; i < array.Length && i < sizeConst; i++)
                {
                    object element = array.GetValue(i);
                    ReadCharArrays(elementType, element, buffer, offset + i * elementSize);
                    array.SetValue(element, i);
                }
            }
        }
    }

    private static IEnumerable<FieldInfo> InstanceFields(Type type)
    {
        return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    /// <summary>A struct of the project's own (laid out field by field), not a primitive or enum.</summary>
    private static bool IsPlainStruct(Type type)
    {
        return type.IsValueType && !type.IsPrimitive && !type.IsEnum && type != typeof(decimal)
            && type != typeof(IntPtr) && type != typeof(UIntPtr) && !type.IsGenericType
            && type.Namespace != "System";
    }

    private static int ByValArraySize(FieldInfo field)
    {
        MarshalAsAttribute marshalAs = (MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute));
        if (marshalAs == null || marshalAs.Value != UnmanagedType.ByValArray)
        {
            return 0;
        }
        return marshalAs.SizeConst;
    }

    /// <summary>Bytes per char of a fixed char array: ArraySubType if given, else the struct's CharSet.</summary>
    private static int CharWidth(Type type, FieldInfo field)
    {
        MarshalAsAttribute marshalAs = (MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute));
        if (marshalAs != null)
        {
            switch (marshalAs.ArraySubType)
            {
                case UnmanagedType.U2:
                case UnmanagedType.I2:
                    return 2;
                case UnmanagedType.U1:
                case UnmanagedType.I1:
                    return 1;
            }
        }
        StructLayoutAttribute layout = type.StructLayoutAttribute;
        CharSet charSet = layout == null ? CharSet.Ansi : layout.CharSet;
        if (charSet == CharSet.Unicode) return 2;
        if (charSet == CharSet.Auto) return Marshal.SystemDefaultCharSize;
        return 1;
    }
}
