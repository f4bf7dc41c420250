/*
 * Decrypts a byte array in place with a key-driven stream. A linear congruential generator seeded
 * from key bytes 0 and 2 yields one 16-bit value for every two positions, and each output byte
 * also mixes in key byte 1 and the previous ciphertext byte.
 */
using System;


    internal static class StringCipher
    {
        public static Byte[] DecryptBytes(Byte[] input, Byte[] buffer)
        {
            // Example: with a 5-byte buffer and input[1] = 1, step is 8, length is (5 + 11) ^ 8 =
            // 24 because + binds tighter than ^, and seed grows by 24 << 3 = 192.
            UInt32 seed = input[0] | (UInt32)input[2] << 8;
            UInt32 step = (UInt32)(input[1] + 7);
            Byte length = (Byte)(buffer.Length + 11 ^ step);
            seed += ((UInt32)length << 3);
            UInt16 value = 0;
            for (Int32 ii = 0; ii < buffer.Length; ii++)
            {
                if ((ii & 1) == 0)
                {
                    seed = (seed * 0x343FD) + 0x269EC3;
                    value = (UInt16)(seed >> 16);
                }
                Byte key1 = (Byte)value;
                value >>= 8;
                Byte temp = buffer[ii];
                buffer[ii] = (Byte)(temp ^ input[1] ^ (length + 3) ^ key1);
                // The ciphertext byte, not the decrypted one, feeds the next position, so the
                // buffer must be processed in order from index 0.
                length = temp;
            }
            return buffer;
        }
    }
