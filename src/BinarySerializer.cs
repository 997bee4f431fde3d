using System;
using System.IO;
using System.Text;

/// <summary>
/// The byte blob inside some server messages (an object's data, a quest): values read in the order the
/// sender wrote them, little-endian; a string is a ushort byte count and its UTF-8 bytes, as in
/// MySerializer. Made over received bytes to read, or empty to write (ToArray gives the bytes).
/// </summary>
public class BinarySerializer
{
    readonly MemoryStream stream;
    readonly BinaryReader reader;
    readonly BinaryWriter writer;

    public BinarySerializer(byte[] data)
    {
        stream = new MemoryStream(data ?? new byte[0], false);
        reader = new BinaryReader(stream);
    }

    public BinarySerializer()
    {
        stream = new MemoryStream();
        writer = new BinaryWriter(stream);
    }

    public byte ReadByte() { return reader.ReadByte(); }
    public int ReadInt() { return reader.ReadInt32(); }
    public uint ReadUInt() { return reader.ReadUInt32(); }
    public long ReadLong() { return reader.ReadInt64(); }
    public ulong ReadULong() { return reader.ReadUInt64(); }

    public string ReadString()
    {
        int length = reader.ReadUInt16();
        return Encoding.UTF8.GetString(reader.ReadBytes(length));
    }

    public BinarySerializer WriteByte(byte v) { writer.Write(v); return this; }
    public BinarySerializer WriteInt(int v) { writer.Write(v); return this; }
    public BinarySerializer WriteUInt(uint v) { writer.Write(v); return this; }
    public BinarySerializer WriteLong(long v) { writer.Write(v); return this; }
    public BinarySerializer WriteULong(ulong v) { writer.Write(v); return this; }

    public BinarySerializer WriteString(string v)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
        writer.Write((ushort)bytes.Length);
        writer.Write(bytes);
        return this;
    }

    public byte[] ToArray()
    {
        return stream.ToArray();
    }
}
