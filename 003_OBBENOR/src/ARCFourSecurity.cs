/*
 * Implements the RC4 stream cipher as a CSecurity. SetParameter runs the key schedule over the
 * octet key to fill a 256-byte permutation and reset both indices. Each Update call then XORs data
 * in place with the next keystream bytes, continuing from where the previous call stopped.
 * Encrypting and decrypting are therefore the same call, and SetParameter must run before the
 * first Update.
 */
namespace OBBENOR
{
	public class ARCFourSecurity : CSecurity
	{
		//===================================
		// 一次加密
		//===================================
		public ARCFourSecurity()
		{
		}
		/// <summary>
		/// Copies the full cipher state, so the copy continues the same keystream independently of
		/// rhs from this point on.
		/// </summary>
		public ARCFourSecurity(ARCFourSecurity rhs)
		{
			index1 = rhs.index1;
			index2 = rhs.index2;
			rhs.perm.CopyTo(perm, 0);
		}
		public override void SetParameter(COctets param)
		{
			if (param.Size() <= 0)
			{
				return;
			}
			byte[] pcParam = param.Begin();
			uint dwSize = param.Size();
			byte SWAP;
			uint i = 0;
			for (; i < 256; ++i)
			{
				perm[i] = (byte)i;
			}
			i = 0;
			byte j = 0;
			for (; i < 256; ++i)
			{
				// j is a byte, so the sum wraps modulo 256. The key is reused cyclically through i
				// % dwSize, so a 5-byte key feeds bytes 0..4, 0..4, and so on.
				j += (byte)(perm[i] + pcParam[(int)(i % dwSize)]);
				SWAP = perm[i];
				perm[i] = perm[j];
				perm[j] = SWAP;
			}
			index1 = index2 = 0;
		}
		// 一次加密
		public override void Update(byte[] pData, uint dwBeginIndex, uint dwLen)
		{
			if (pData == null)
			{
				return;
			}
			if (dwBeginIndex + dwLen > pData.Length)
			{
				return;
			}
			byte SWAP;
			byte SWAP1;
			byte SWAP2;
			for (uint i = 0; i < dwLen; ++i)
			{
				// Both indices are bytes, so ++index1 wraps from 255 to 0 and index2 += SWAP1
				// wraps modulo 256, which keeps every lookup inside perm.
				SWAP1 = perm[++index1];
				SWAP2 = perm[index2 += SWAP1];
				perm[index2] = SWAP1;
				perm[index1] = SWAP2;
				SWAP = (byte)(SWAP1 + SWAP2);
				pData[i + dwBeginIndex] ^= (byte)(perm[SWAP]);
			}
		}
		public override void Update(byte[] pData, uint dwLen)
		{
			Update(pData, 0, dwLen);
		}

		public override COctets Update(ref COctets io)
		{
			if (io.Size() <= 0)
			{
				return io;
			}
			Update(io.Begin(), io.Size());
			return io;
		}
		byte index1;
		byte index2;
		byte[] perm = new byte[256];
	}
}
