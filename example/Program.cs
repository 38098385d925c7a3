using System;
using System.Collections.Generic;
using System.IO;

namespace RalneRex
{
    /// <summary>
    /// Does the Unity host's part: fills a StringList as the editor's asset would, builds a
    /// Compression from it and calls one of its jobs on a file.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4 || (args[0] != "compress" && args[0] != "decompress"))
            {
                Console.Error.WriteLine("usage: compress|decompress <fragments file> <input file> <output file>");
                return 2;
            }
            StringList dictionary = new StringList();
            dictionary.strings = new List<string>(File.ReadAllLines(args[1]));
            Compression compression = new Compression(dictionary);
            ByteArray input = new ByteArray() { data = File.ReadAllBytes(args[2]) };
            ByteArray output = args[0] == "compress" ? compression.Compress(input) : compression.Decompress(input);
            File.WriteAllBytes(args[3], output.data);
            Console.WriteLine(args[2] + ": " + input.data.Length + " bytes, " + args[3] + ": " + output.data.Length + " bytes");
            return 0;
        }
    }
}
