/*
 * Adapts the LZ4 block codec from K4os.Compression.LZ4 to ICompressor. The shorter overloads
 * default the output offset to 0 and the input range to the whole array. Every method returns the
 * number of bytes written, 0 for an empty input range and -1 on failure.
 */
using System;
using K4os.Compression.LZ4;

namespace OBBENOR
{
	/// <summary>
	/// 入参的index可能无效
	/// </summary>
	public class Lz4Compress : ICompressor
	{
		public int Compress(byte[] input, byte[] output)
		{
			if (input == null)
			{
				return -1;
			}
			return Compress(input, 0, input.Length, output);
		}
		public int Compress(byte[] input, int dwBegin, int dwCount, byte[] output)
		{
			return Compress(input, dwBegin, dwCount, output, 0);
		}
		public int Compress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutPutBegin)
		{
			if (dwCount == 0)
			{
				return 0;
			}
			// The output capacity is the rest of output after dwOutPutBegin. A non-positive result
			// from Encode, such as when the output is too small, is reported as -1.
			int dwOutCount = LZ4Codec.Encode(input, dwBegin, dwCount, output, dwOutPutBegin, output.Length - dwOutPutBegin);
			if (dwOutCount <= 0)
			{
				return -1;
			}
			return dwOutCount;
		}

		public int UnCompress(byte[] input, byte[] output)
		{
			if (input == null)
			{
				return -1;
			}
			return UnCompress(input, 0, input.Length, output);
		}
		public int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output)
		{
			return UnCompress(input, dwBegin, dwCount, output, 0);
		}
		public int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutputBegin)
		{
			if (dwCount == 0)
			{
				return 0;
			}
			int dwOutCount = 0;
			// Exceptions from Decode, such as those raised for malformed input or bad ranges,
			// become -1, like a non-positive byte count.
			try
			{
				dwOutCount = LZ4Codec.Decode(input, dwBegin, dwCount, output, dwOutputBegin, output.Length - dwOutputBegin);
			}
			catch (Exception)
			{
				return -1;
			}
			if (0 >= dwOutCount)
			{
				return -1;
			}
			return dwOutCount;
		}
	}
}
