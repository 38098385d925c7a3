/*
 * Replaces dictionary words inside a byte stream with three-byte tokens and expands them back. The
 * constructor turns the StringList's strings into ASCII keys in ordinal order. Compress and
 * Decompress both index those sorted keys, so both sides must use the same dictionary contents.
 * After a 64-byte header, a token is a zero byte followed by a little-endian 16-bit key index,
 * with index -1 standing for a literal zero byte; every other written byte is copied input.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;
namespace RalneRex
{
    
    public class Compression
    {
        
        private const int VERSION = 1;

        /// <summary>
        /// ASCII bytes of each dictionary string, in ordinal order; a token's index points into
        /// this list, not into the StringList.
        /// </summary>
        private List<byte[]> _cache_keys = new List<byte[]>();

        /// <summary>
        /// Parallel to _cache_keys: where each key's string sits in dictionary.strings, found by
        /// IndexOf, so duplicate strings all get the first position.
        /// </summary>
        private List<int> _cache_indexes = new List<int>();

        /// <summary>
        /// Key count, fixed at construction; later edits to the StringList are not seen.
        /// </summary>
        private int _cache_size;

        private StringList _dict;

        private System.Random _rnd = new System.Random();

        public Compression(StringList dictionary)
        {
            _dict = dictionary;
            // Keys are sorted ordinally, the same on every machine, so words sharing a prefix
            // sit next to each other; the mismatch search only scans forward from the current
            // candidate.
            List<string> sortedStrings = dictionary.strings.OrderBy((string q) => q, StringComparer.Ordinal).ToList<string>();
            int i = 0;
            while (i < sortedStrings.Count)
            {
                string text = sortedStrings[i];
                // Encoding.ASCII turns any non-ASCII character into '?', so such words are stored
                // and matched in that form.
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                this._cache_keys.Add(bytes);
                this._cache_indexes.Add(dictionary.strings.IndexOf(text));
                i++;
            }
            this._cache_size = this._cache_keys.Count;
        }

        /// <summary>
        /// Scans the input byte by byte. When idle, it starts a match on the first sorted key whose
        /// first byte equals the byte read. While matching, it extends the current key, jumps to a
        /// later key sharing the buffered prefix, or gives up and writes the buffered bytes raw.
        /// The first key completed wins: with keys "ab" and "abc", the input "abc" becomes the
        /// token for "ab" followed by a literal 'c'.
        /// </summary>
        public ByteArray Compress(ByteArray data)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            MemoryStream input = new MemoryStream(data.data);
            BinaryReader binaryReader = new BinaryReader(input);
            // Header is sixteen 4-byte ints, 64 bytes: the first is VERSION, the rest are zero.
            binaryWriter.Write(VERSION);
            for (int i = 0; i < 15; i++)
            {
                binaryWriter.Write(0);
            }
            // Holds the bytes consumed by the current partial match, so they can be written raw if
            // it fails.
            byte[] buffer = new byte[1024];
            bool matching = false;
            int matchLength = 0;
            int keyIndex = 0;
            while (input.Position < input.Length)
            {
                bool matched = false;
                byte b = binaryReader.ReadByte();
                if (!matching)
                {
                    // A raw zero would read as a token start, so it is written as zero plus index
                    // -1, three bytes in all.
                    if (b == 0)
                    {
                        binaryWriter.Write((byte)0);
                        binaryWriter.Write((short)(-1));
                        continue;
                    }
                    for (int j = 0; j < this._cache_size; j++)
                    {
                        if (this._cache_keys[j].Length > 0 && b == this._cache_keys[j][0])
                        {
                            matching = true;
                            buffer[0] = b;
                            keyIndex = j;
                            matchLength = 1;
                            matched = true;
                            // A one-byte key is complete at once.
                            if (matchLength >= this._cache_keys[j].Length)
                            {
                                matching = false;
                                binaryWriter.Write((byte)0);
                                binaryWriter.Write((short)j);
                            }
                            break;
                        }
                    }
                    if (!matched)
                    {
                        // No key starts with this byte, so it is copied as is.
                        binaryWriter.Write(b);
                        continue;
                    }
                    continue;
                }

                byte[] key = this._cache_keys[keyIndex];
                // The new byte is buffered before the comparison, so buffer[0..matchLength] is
                // exactly what a later key must start with.
                buffer[matchLength] = b;
                if (b == key[matchLength])
                {
                    matchLength++;
                    if (matchLength >= key.Length)
                    {
                        matching = false;
                        binaryWriter.Write((byte)0);
                        binaryWriter.Write((short)keyIndex);
                    }
                }
                else
                {
                    // On mismatch, later keys are tried whose first matchLength+1 bytes equal the
                    // buffered bytes, so the match can move to a longer sibling.
                    int k = keyIndex + 1;
                    while (k < this._cache_size)
                    {
                        bool prefixMatches = true;
                        key = this._cache_keys[k];
                        int l = 0;
                        while (l <= matchLength)
                        {
                            if (buffer[l] != key[l])
                            {
                                prefixMatches = false;
                                break;
                            }
                            else
                            {
                                l++;
                            }
                        }
                        if (prefixMatches)
                        {
                            keyIndex = k;
                            matchLength++;
                            matched = true;
                            if (matchLength >= key.Length)
                            {
                                binaryWriter.Write((byte)0);
                                binaryWriter.Write((short)keyIndex);
                                matching = false;
                                break;
                            }
                            break;
                        }
                        else
                        {
                            k++;
                        }
                    }
                    if (!matched)
                    {
                        // No key fits, so the buffered prefix is flushed raw and the current byte
                        // follows as a literal, escaped if zero; that byte is not tried again as
                        // the start of a new key.
                        binaryWriter.Write(buffer, 0, matchLength);
                        if (b == 0)
                        {
                            binaryWriter.Write((byte)0);
                            binaryWriter.Write((short)(-1));
                        }
                        else
                        {
                            binaryWriter.Write(b);
                        }
                        matching = false;
                        continue;
                    }
                    continue;
                }
            }
            // Input ended inside a match, so the partial prefix goes out as raw bytes.
            if (matching)
            {
                binaryWriter.Write(buffer, 0, matchLength);
            }
            binaryWriter.Close();
            binaryReader.Close();
            return new ByteArray() { data = memoryStream.ToArray() };
        }

        /// <summary>
        /// Skips the 64-byte header, copies nonzero bytes, and expands each zero-led token into its
        /// key bytes, or into one zero byte for index -1. It counts uses per key index and, at the
        /// end, logs each used word with its count to the Unity console.
        /// </summary>
        public ByteArray Decompress(ByteArray data)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            MemoryStream input = new MemoryStream(data.data);
            BinaryReader binaryReader = new BinaryReader(input);
            Dictionary<int, int> useCounts = new Dictionary<int, int>();
            int version = binaryReader.ReadInt32();
            for (int i = 0; i < 15; i++)
            {
                binaryReader.ReadInt32();
            }
            while (input.Position < input.Length)
            {
                byte b = binaryReader.ReadByte();
                if (b != 0)
                {
                    binaryWriter.Write(b);
                }
                else
                {
                    // Reads the little-endian short written by Compress.
                    int keyIndex = binaryReader.ReadInt16();
                    if (keyIndex != -1)
                    {
                        binaryWriter.Write(this._cache_keys[keyIndex]);
                        if (!useCounts.ContainsKey(keyIndex))
                        {
                            useCounts.Add(keyIndex, 1);
                        }
                        else
                        {
                            useCounts[keyIndex] = useCounts[keyIndex] + 1;
                        }
                    }
                    else
                    {
                        binaryWriter.Write((byte)0);
                    }
                }
            }
            binaryWriter.Close();
            binaryReader.Close();
            foreach (KeyValuePair<int, int> keyValuePair in useCounts)
            {
                UnityEngine.Debug.Log(Encoding.ASCII.GetString(this._cache_keys[keyValuePair.Key]) + " : " + keyValuePair.Value);
            }
            return new ByteArray() { data = memoryStream.ToArray() };
        }
    }
}
