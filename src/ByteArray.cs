/*
 * Wraps a raw byte array that the compressor takes in and hands back.
 */
namespace RalneRex
{
    public class ByteArray
    {
        public byte[] data;
    }
}
