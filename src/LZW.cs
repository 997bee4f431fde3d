/*
 * Compresses and expands byte streams with LZW; both directions share the constants for the clear
 * code, the first free code and the 12-bit width. lzw_encode builds a string-keyed dictionary and
 * packs its own codes. lzw_decode reads bytes handed over earlier through SetEncoderData, which
 * live in the singleton's fields, so a decode must come after that call and sees whatever was set
 * last. Both sides grow their tables in step, so the decoder rebuilds the encoder's table without
 * it being sent.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// LZW over bytes: codes 0 to 255 are the bytes themselves, 256 clears the table, and each new
/// code stands for a known string plus one byte. Codes are 12 bits, packed low bit first; a full
/// table is cleared.
/// </summary>
public class LZW : MySingleton<LZW>
{
    const int Clear = 256;
    const int First = 257;
    /// <summary>
    /// Once a table holds 4096 codes, the most 12 bits can name, the decoder stops adding entries
    /// and the encoder emits Clear.
    /// </summary>
    const int MaxCodes = 4096;
    const int Bits = 12;

    byte[] encoded = new byte[0];
    uint encodedLength;

    public void Init()
    {
        encoded = new byte[0];
        encodedLength = 0;
    }

    public void SetEncoderData(byte[] data, uint len)
    {
        encoded = data;
        // Clamped so that a len larger than the array can't make the decoder read past its end.
        encodedLength = Math.Min(len, (uint)data.Length);
    }

    /// <summary>Decodes the data set by SetEncoderData into output; outLen is the count of bytes written.</summary>
    public void lzw_decode(byte[] output, uint outSize, out int outLen)
    {
        var table = new List<byte[]>();
        ResetTable(table);
        byte[] previous = null;
        int written = 0;
        int bitPos = 0;
        // Only whole 12-bit codes are read, so padding bits shorter than a code end the loop, as
        // does a full output buffer. For example, 5 packed bytes hold 40 bits, so three codes (36
        // bits) are read and the last 4 bits are ignored.
        while (bitPos + Bits <= encodedLength * 8 && written < outSize)
        {
            int code = 0;
            for (int i = 0; i < Bits; i++, bitPos++)
                code |= ((encoded[bitPos >> 3] >> (bitPos & 7)) & 1) << i;
            if (code == Clear)
            {
                ResetTable(table);
                previous = null;
                continue;
            }
            // A known code gives its string. The code one past the table can only be previous plus
            // its own first byte, and anything else stops decoding with what was written so far.
            // Encoding "AAA" gives codes 65 and 257: 65 writes A, then 257 equals the table count,
            // so it becomes AA and the output is AAA.
            byte[] entry;
            if (code < table.Count)
                entry = table[code];
            else if (code == table.Count && previous != null)
                entry = Append(previous, previous[0]);
            else
                break;
            // Adds the entry the encoder made one step earlier: previous plus this entry's first
            // byte. It is skipped right after a reset and once the table is full.
            if (previous != null && table.Count < MaxCodes)
                table.Add(Append(previous, entry[0]));
            // Output is cut at outSize, so a long final string may be written only in part.
            int n = (int)Math.Min(entry.Length, outSize - written);
            Array.Copy(entry, 0, output, written, n);
            written += n;
            previous = entry;
        }
        outLen = written;
    }

    /// <summary>Encodes len bytes of data, as the server packs them.</summary>
    public byte[] lzw_encode(byte[] data, uint len)
    {
        // Keys are strings of chars 0 to 255, one per byte, so each byte sequence maps to exactly
        // one string.
        var table = new Dictionary<string, int>();
        var codes = new List<int>();
        string current = string.Empty;
        for (int i = 0; i < len; i++)
        {
            string next = current + (char)data[i];
            // Single bytes are always known as their own codes, so they never enter the
            // dictionary.
            if (next.Length == 1 || table.ContainsKey(next))
            {
                current = next;
                continue;
            }
            // Emits the longest known prefix: a single byte as its value, a longer string as its
            // dictionary code.
            codes.Add(current.Length == 1 ? current[0] : table[current]);
            // First plus Count is the next free code; when it would reach 4096, the encoder writes
            // Clear and starts an empty dictionary instead of adding next.
            if (First + table.Count < MaxCodes)
                table[next] = First + table.Count;
            else
            {
                codes.Add(Clear);
                table.Clear();
            }
            // The byte that broke the match starts the next string.
            current = ((char)data[i]).ToString();
        }
        // Flushes the last string; empty input gives no codes and an empty array.
        if (current.Length > 0)
            codes.Add(current.Length == 1 ? current[0] : table[current]);
        // Rounds the bit count up to whole bytes: two codes take 24 bits and 3 bytes, three codes
        // take 36 bits and 5 bytes with the last 4 bits left zero.
        byte[] packed = new byte[(codes.Count * Bits + 7) / 8];
        int bitPos = 0;
        foreach (int code in codes)
            for (int i = 0; i < Bits; i++, bitPos++)
                packed[bitPos >> 3] |= (byte)(((code >> i) & 1) << (bitPos & 7));
        return packed;
    }

    static void ResetTable(List<byte[]> table)
    {
        table.Clear();
        // Entries 0 to 256 are single bytes; the entry at index 256 is never read, because code
        // 256 is handled as Clear before any lookup.
        for (int i = 0; i < First; i++)
            table.Add(new[] { (byte)i });
    }

    static byte[] Append(byte[] bytes, byte b)
    {
        // Builds a new array, so the table's shared entries (previous and entry) are never
        // changed.
        byte[] result = new byte[bytes.Length + 1];
        bytes.CopyTo(result, 0);
        result[bytes.Length] = b;
        return result;
    }
}
