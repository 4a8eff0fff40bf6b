/*
 * Compression contract: each direction takes the whole input, an input slice by begin and count,
 * or a slice written at an output offset, returning an int.
 */
namespace OBBENOR
{
    public interface ICompressor
    {
        int Compress(byte[] input, byte[] output);
        int Compress(byte[] input, int dwBegin, int dwCount, byte[] output);
        int Compress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutPutBegin);
        int UnCompress(byte[] input, byte[] output);
        int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output);
        int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutputBegin);
    }
}
