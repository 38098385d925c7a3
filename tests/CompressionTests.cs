using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace RalneRex.Tests
{
    public class CompressionTests
    {
        // "hello", a zero byte, a space, "world", a space, "hello".
        private static readonly byte[] Sample = Encoding.ASCII.GetBytes("hello\0 world hello");

        private static Compression Build(params string[] fragments)
        {
            StringList dictionary = new StringList();
            dictionary.strings = new List<string>(fragments);
            return new Compression(dictionary);
        }

        private static byte[] Header()
        {
            byte[] header = new byte[64];
            header[0] = 1;
            return header;
        }

        [Fact]
        public void CompressWritesHeaderCodesEscapesAndPlainBytes()
        {
            byte[] result = Build("world", "hello").Compress(new ByteArray() { data = Sample }).data;

            byte[] body = { 0, 0, 0, 0, 0xFF, 0xFF, (byte)' ', 0, 1, 0, (byte)' ', 0, 0, 0 };
            Assert.Equal(Header().Concat(body).ToArray(), result);
        }

        [Fact]
        public void DecompressWithSameContentsInOtherOrderGivesBytesBackAndLogsCounts()
        {
            ByteArray packed = Build("world", "hello").Compress(new ByteArray() { data = Sample });
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            byte[] result;
            try
            {
                result = Build("hello", "world").Decompress(packed).data;
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Equal(Sample, result);
            Assert.Equal(new[] { "hello : 2", "world : 1" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void CodesAreTheSameWhateverTheCurrentCulture()
        {
            // Czech sorts "ch" after "h", English before it.
            byte[] text = Encoding.ASCII.GetBytes("ch ha");
            CultureInfo culture = CultureInfo.CurrentCulture;
            byte[] result;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");
                ByteArray packed = Build("ch", "ha").Compress(new ByteArray() { data = text });
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                result = Build("ch", "ha").Decompress(packed).data;
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(text, result);
        }

        [Theory]
        // A one-byte key is complete at once, and an empty key never starts a match.
        [InlineData("a", "ab", new byte[] { 0, 0, 0, (byte)'b' })]
        [InlineData(",ab", "ab", new byte[] { 0, 1, 0 })]
        // A mismatch moves to a later key that shares the buffered prefix.
        [InlineData("abc,abd", "abd", new byte[] { 0, 1, 0 })]
        // No later key fits: the buffered bytes and the current byte go out as they are.
        [InlineData("abc,abd", "abx", new byte[] { (byte)'a', (byte)'b', (byte)'x' })]
        // ... and a current zero byte is still escaped.
        [InlineData("abc", "ab\0", new byte[] { (byte)'a', (byte)'b', 0, 0xFF, 0xFF })]
        // A match still open at the end is flushed as plain bytes.
        [InlineData("abc", "ab", new byte[] { (byte)'a', (byte)'b' })]
        public void CompressMatchingBranches(string fragments, string input, byte[] body)
        {
            byte[] result = Build(fragments.Split(',')).Compress(new ByteArray() { data = Encoding.ASCII.GetBytes(input) }).data;

            Assert.Equal(Header().Concat(body).ToArray(), result);
        }
    }
}
