/*
 * Turns message objects into bytes and back by reflection, driven by each field's [Member]
 * attribute: index orders fields within their declaring class, size makes a string or array fixed,
 * and countOf ties a count field to an array. Layout builds the field list once per type and
 * caches it. Serialize and Deserialize walk that list through WriteValue and ReadValue, recursing
 * into arrays and class fields. Decode picks the type for a received frame by comparing its first
 * bytes with each candidate's constructor-set header, cached per prefix, and then trial-reads the
 * frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

/// <summary>
/// The wire format: the [Member] fields of a message, base class first, little-endian.
/// A fixed-size string takes exactly its size in bytes (UTF-8, zero padded); any other string is a
/// ushort byte count and its bytes. A counted array takes as many elements as its count field,
/// which is written from the array's length; a fixed-size array takes its size; any other array is an
/// int count and its elements. A class field is written inline.
/// </summary>
public static class MySerializer
{
    /// <summary>
    /// One serialized field with its attribute. counter and counted link a count field to the array
    /// it sizes; both are set only when countOf names a field of the same declaring class.
    /// </summary>
    class Field
    {
        public FieldInfo info;
        public MemberAttribute member;
        public Field counter;
        public Field counted;
    }

    /// <summary>
    /// Built once per type and shared across threads, guarded by the lock in Layout.
    /// </summary>
    static readonly Dictionary<Type, Field[]> layouts = new Dictionary<Type, Field[]>();

    static Field[] Layout(Type type)
    {
        lock (layouts)
        {
            Field[] fields;
            if (layouts.TryGetValue(type, out fields))
                return fields;
            var chain = new List<Type>();
            // Collects the type and its bases up to object, base first, so inherited header fields
            // come before a class's own fields.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                chain.Insert(0, t);
            var list = new List<Field>();
            foreach (Type t in chain)
            {
                // DeclaredOnly ties each field to the one class that declares it. Fields without
                // [Member] are skipped, and index orders fields only within that class.
                var own = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Select(f => new Field { info = f, member = f.GetCustomAttribute<MemberAttribute>() })
                    .Where(f => f.member != null).OrderBy(f => f.member.index).ToList();
                // A countOf that names no field of this class leaves counted null, so the field is
                // written as a plain value and the array keeps its own int prefix.
                foreach (Field f in own.Where(f => f.member.countOf != null))
                {
                    f.counted = own.FirstOrDefault(o => o.info.Name == f.member.countOf);
                    if (f.counted != null)
                        f.counted.counter = f;
                }
                list.AddRange(own);
            }
            fields = list.ToArray();
            layouts[type] = fields;
            return fields;
        }
    }

    public static byte[] Serialize(object msg)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        WriteObject(writer, msg);
        return stream.ToArray();
    }

    public static T Deserialize<T>(byte[] data) where T : class
    {
        return (T)Deserialize(data, typeof(T));
    }

    /// <summary>
    /// Bytes after the last field are ignored here, unlike in Decode; a frame that is too short
    /// throws an EndOfStreamException from the reader.
    /// </summary>
    public static object Deserialize(byte[] data, Type type)
    {
        var reader = new BinaryReader(new MemoryStream(data));
        return ReadObject(reader, type);
    }

    /// <summary>A new object by its parameterless constructor, or a blank one where it has none.</summary>
    static object Create(Type type)
    {
        // Value types, and classes with a parameterless constructor of any visibility, run that
        // constructor, so header fields set in it get their values. Other classes come back with
        // every field zero or null.
        if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            return Activator.CreateInstance(type, true);
        return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
    }

    static void WriteObject(BinaryWriter w, object obj)
    {
        foreach (Field f in Layout(obj.GetType()))
        {
            // f is a count field: before it is written, its value on the caller's object is
            // replaced by the array's current length (0 for null), so counts never need setting by
            // hand. Convert.ChangeType throws an OverflowException when the length doesn't fit,
            // for example 300 elements with a byte count.
            if (f.counted != null)
            {
                Array array = f.counted.info.GetValue(obj) as Array;
                object count = Convert.ChangeType(array == null ? 0 : array.Length, f.info.FieldType);
                f.info.SetValue(obj, count);
            }
            WriteValue(w, f.info.FieldType, f.info.GetValue(obj), f);
        }
    }

    static void WriteValue(BinaryWriter w, Type type, object value, Field f)
    {
        if (type.IsEnum)
            type = Enum.GetUnderlyingType(type);
        if (type == typeof(string))
        {
            // A null string is written as an empty one.
            byte[] bytes = Encoding.UTF8.GetBytes((string)value ?? string.Empty);
            if (f != null && f.member.size > 0)
            {
                byte[] fixedBytes = new byte[f.member.size];
                // Keeps at most size minus 1 bytes, so the field always ends with a zero. With
                // size 33, a 40-byte name is cut to 32 bytes plus a zero, and a 5-byte name
                // becomes 5 bytes followed by 28 zeros.
                Array.Copy(bytes, fixedBytes, Math.Min(bytes.Length, f.member.size - 1));
                w.Write(fixedBytes);
            }
            else
            {
                w.Write((ushort)bytes.Length);
                w.Write(bytes);
            }
        }
        else if (type.IsArray)
        {
            Type element = type.GetElementType();
            Array array = value as Array;
            int length = array == null ? 0 : array.Length;
            int count = length;
            // A fixed array writes exactly size elements with no prefix, dropping extra elements
            // and padding short arrays. A counted array writes no prefix either, since its count
            // field was written earlier. Any other array, including nested arrays and array
            // elements, gets an int length prefix.
            if (f != null && f.member.size > 0)
                count = f.member.size;
            else if (f == null || f.counter == null)
                w.Write(length);
            for (int i = 0; i < count; i++)
            {
                object item = i < length ? array.GetValue(i) : null;
                // Missing class elements are filled with blank objects, so the padding still has
                // the element's full layout; null strings and value types are handled by the
                // branches below.
                if (item == null && !element.IsValueType && element != typeof(string))
                    item = Create(element);
                // Elements carry no attribute, so their strings take the ushort prefix and their
                // arrays the int prefix.
                WriteValue(w, element, item, null);
            }
        }
        else if (type.IsPrimitive)
            WritePrimitive(w, type, value ?? Activator.CreateInstance(type));
        else
            WriteObject(w, value ?? Create(type));
    }

    static void WritePrimitive(BinaryWriter w, Type type, object value)
    {
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: w.Write((bool)value); break;
            case TypeCode.Byte: w.Write((byte)value); break;
            case TypeCode.SByte: w.Write((sbyte)value); break;
            // A char goes out as its 16-bit code so that ReadUInt16 gives it back;
            // BinaryWriter.Write(char) would encode it with the writer's text encoding instead.
            case TypeCode.Char: w.Write((ushort)(char)value); break;
            case TypeCode.Int16: w.Write((short)value); break;
            case TypeCode.UInt16: w.Write((ushort)value); break;
            case TypeCode.Int32: w.Write((int)value); break;
            case TypeCode.UInt32: w.Write((uint)value); break;
            case TypeCode.Int64: w.Write((long)value); break;
            case TypeCode.UInt64: w.Write((ulong)value); break;
            case TypeCode.Single: w.Write((float)value); break;
            case TypeCode.Double: w.Write((double)value); break;
            // Other primitive types, such as IntPtr, throw.
            default: throw new NotSupportedException(type.Name);
        }
    }

    static object ReadObject(BinaryReader r, Type type)
    {
        // Fields without [Member] keep whatever Create gave them.
        object obj = Create(type);
        foreach (Field f in Layout(type))
        {
            int count = -1;
            // The count field holds its wire value only if its index comes before the array's;
            // otherwise this reads the value Create left, so count fields must come before their
            // arrays. A uint count above int.MaxValue throws an OverflowException here.
            if (f.counter != null)
                count = Convert.ToInt32(f.counter.info.GetValue(obj));
            f.info.SetValue(obj, ReadValue(r, f.info.FieldType, f, count));
        }
        return obj;
    }

    static object ReadValue(BinaryReader r, Type type, Field f, int count)
    {
        if (type.IsEnum)
            return Enum.ToObject(type, ReadValue(r, Enum.GetUnderlyingType(type), f, count));
        if (type == typeof(string))
        {
            byte[] bytes = (f != null && f.member.size > 0) ? r.ReadBytes(f.member.size) : r.ReadBytes(r.ReadUInt16());
            // Both string forms end at the first zero byte, so a fixed field's padding is dropped
            // and any text after a zero is lost.
            int end = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }
        if (type.IsArray)
        {
            // A fixed size takes priority over a count. A count of -1 means there is no count
            // field, so an int prefix is read; a negative prefix makes CreateInstance throw an
            // ArgumentOutOfRangeException.
            if (f != null && f.member.size > 0)
                count = f.member.size;
            else if (count < 0)
                count = r.ReadInt32();
            Type element = type.GetElementType();
            Array array = Array.CreateInstance(element, count);
            for (int i = 0; i < count; i++)
                array.SetValue(ReadValue(r, element, null, -1), i);
            return array;
        }
        if (type.IsPrimitive)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return r.ReadBoolean();
                case TypeCode.Byte: return r.ReadByte();
                case TypeCode.SByte: return r.ReadSByte();
                case TypeCode.Char: return (char)r.ReadUInt16();
                case TypeCode.Int16: return r.ReadInt16();
                case TypeCode.UInt16: return r.ReadUInt16();
                case TypeCode.Int32: return r.ReadInt32();
                case TypeCode.UInt32: return r.ReadUInt32();
                case TypeCode.Int64: return r.ReadInt64();
                case TypeCode.UInt64: return r.ReadUInt64();
                case TypeCode.Single: return r.ReadSingle();
                case TypeCode.Double: return r.ReadDouble();
            }
            throw new NotSupportedException(type.Name);
        }
        return ReadObject(r, type);
    }

    /// <summary>
    /// Decode's candidate tables, one per prefix, each sorted longest header first.
    /// </summary>
    static readonly Dictionary<string, List<KeyValuePair<byte[], Type>>> keyTables = new Dictionary<string, List<KeyValuePair<byte[], Type>>>();

    /// <summary>
    /// The header that sets a message apart: the fields its base classes declare (command, id,
    /// sub-id), as its constructor fills them.
    /// </summary>
    static byte[] Key(Type type)
    {
        // Creating the sample runs the type's constructor, which is where header values such as
        // byCmd and byParam come from. A class deriving from MSGLOGIC2C whose constructor passes 5
        // gets the two-byte header {2, 5}. Fields the class declares itself are left out, but
        // every base class's fields count.
        object sample = Create(type);
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        foreach (Field f in Layout(type).Where(f => f.info.DeclaringType != type))
            WriteValue(writer, f.info.FieldType, f.info.GetValue(sample), f);
        return stream.ToArray();
    }

    /// <summary>
    /// Decodes a received frame into the message class of this program whose header it carries:
    /// the one with the longest matching header among the classes whose name begins with prefix
    /// (the logon commands always take part); of classes that share a header, the one that reads
    /// the frame to its end.
    /// </summary>
    public static object Decode(byte[] data, string prefix)
    {
        List<KeyValuePair<byte[], Type>> table;
        lock (keyTables)
        {
            if (!keyTables.TryGetValue(prefix, out table))
            {
                // An empty prefix takes every NullUserCmd type; types without a parameterless
                // constructor, such as MSGS2C_BASEMSG, never take part.
                table = typeof(MySerializer).Assembly.GetTypes()
                    .Where(t => typeof(NullUserCmd).IsAssignableFrom(t) && !t.IsAbstract
                        && (t.Name.StartsWith(prefix) || typeof(LogonUserCmd).IsAssignableFrom(t))
                        && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    .OrderBy(t => t.Name, StringComparer.Ordinal)
                    .Select(t => new KeyValuePair<byte[], Type>(Key(t), t))
                    .OrderByDescending(p => p.Key.Length).ToList();
                keyTables[prefix] = table;
            }
        }
        object partial = null;
        foreach (var pair in table)
        {
            // A type is tried only when its whole header matches the frame's first bytes.
            if (pair.Key.Length <= data.Length && data.Take(pair.Key.Length).SequenceEqual(pair.Key))
            {
                // The catch skips types whose layout runs past the frame or meets a bad count;
                // other exceptions still propagate.
                try
                {
                    var reader = new BinaryReader(new MemoryStream(data));
                    object msg = ReadObject(reader, pair.Value);
                    if (reader.BaseStream.Position == data.Length)
                        return msg;
                    // The first read that leaves bytes over is kept as a fallback in case no type
                    // consumes the whole frame.
                    partial = partial ?? msg;
                }
                catch (Exception e) when (e is EndOfStreamException || e is ArgumentException || e is OverflowException)
                {
                }
            }
        }
        // Null when no header matches or every matching read failed.
        return partial;
    }
}
