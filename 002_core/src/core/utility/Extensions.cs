/*
 * Shared helpers. They provide an in-place list shuffle driven by the core random generator and an
 * exact numeric type test. There is a pair that packs a stream as LZ4 compression followed by
 * ARCFour encryption and unpacks it again. Scoped is a disposable that runs setup on construction
 * and cleanup once on dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using K4os.Compression.LZ4;
using GameCore;

namespace core.utility
{
    public static class Extensions
    {
        /// <summary>
        /// This is a Fisher–Yates shuffle: walking down from the end, slot n is swapped with a
        /// random index in [0, n]. Lists of zero or one items are unchanged, and each call advances
        /// the shared core.rd generator.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            var core = CSingletonCore.Instance().Core;
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = core.rd.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
        /// <summary>
        /// Matches the exact runtime type only, so decimal, char, bool and enums return false,
        /// while a boxed int returns true.
        /// </summary>
        public static bool IsNumber(this object value)
        {
            if (value == null) { return false; }

            Type type = value.GetType();
            return type == typeof(long) ||
                        type == typeof(ulong) ||
                        type == typeof(int) ||
                        type == typeof(uint) ||
                        type == typeof(short) ||
                        type == typeof(ushort) ||
                        type == typeof(byte) ||
                        type == typeof(sbyte) ||
                        type == typeof(float) ||
                        type == typeof(double);
        }

        /// <summary>
        /// Compresses the stream contents with LZ4 and encrypts them in place with ARCFour under
        /// key. The stream is then overwritten as the original length followed by the ciphertext,
        /// and a copy of the result is returned.
        /// </summary>
        public static byte[] EncryptedString(this COctetsStream os, byte[] key)
        {
            byte[] compressed = new byte[LZ4Codec.MaximumOutputSize((int)os.Size())];
            // Encode returns the real compressed size, and the buffer is trimmed to it.
            Array.Resize(ref compressed, LZ4Codec.Encode(os.Data(), 0, (int)os.Size(), compressed, 0, compressed.Length));
            ARCFourSecurity security = new ARCFourSecurity();
            security.SetParameter(new COctets(key));
            security.Update(compressed, (uint)compressed.Length);

            uint len = os.Size();
            os.Clear();
            os.Marshal(len);
            os.PushBack(compressed);

            // Only the first Size() bytes are copied out.
            byte[] byteSend = os.Data().Take((int)os.Size()).ToArray();
            return byteSend;
        }

        /// <summary>
        /// Reverses EncryptedString. It reads the length, decrypts the rest with the same key,
        /// LZ4-decodes the result into a buffer of that length and reloads the stream with it.
        /// Finally it unmarshals one string, so the packed payload must have been a marshalled
        /// string.
        /// </summary>
        public static string DecryptedBinary(this COctetsStream os, byte[] key)
        {
            uint origLen = os.UnMarshalUINT32();
            // Skip(4) counts from the start of Data(), so this expects the length header to occupy
            // exactly four bytes at the front of the stream.
            var tmp = os.Data().Skip(4).Take((int)os.Size() - 4).ToArray();
            ARCFourSecurity encrypted = new ARCFourSecurity();
            encrypted.SetParameter(new COctets(key));
            encrypted.Update(tmp, (uint)tmp.Length);

            byte[] binRes = new byte[origLen];
            LZ4Codec.Decode(tmp, 0, tmp.Length, binRes, 0, binRes.Length);

            os.Clear();
            os.PushBack(binRes);
            string tmp1 = os.UnMarshalstring();
            return tmp1;
        }
    }

    /// <summary>
    /// Calls init at once in the constructor. Dispose runs cleanup once and then nulls it, so a
    /// second Dispose does nothing.
    /// </summary>
    public class Scoped : IDisposable
    {
        public Action Cleanup { get; set; }
        public Scoped(Action init, Action cleanup)
        {
            if (init != null) init();
            Cleanup = cleanup;
        }

        public void Dispose()
        {
            if (Cleanup != null)
            {
                Cleanup();
                Cleanup = null;
            }
        }
    }
}
