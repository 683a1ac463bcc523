/*
 * Computes the standard reflected CRC-32 (polynomial 0xEDB88320) of a byte array using a 256-entry
 * lookup table that the constructor builds once. ComputeChecksum starts from all ones and inverts
 * the result at the end, and ComputeChecksumBytes returns that value in the machine's byte order.
 */
using System;

namespace Fenvovia.Libs.Base
{
    internal class Crc32
    {
        private uint[] _table;

        public uint ComputeChecksum(byte[] bytes)
        {
            uint crc = uint.MaxValue;
            for (int i = 0; i < bytes.Length; i++)
            {
                // The low byte of the running CRC XORed with the input byte selects the table
                // entry, which folds in the eight bit steps precomputed for that byte.
                byte index = (byte)((crc & 0xFF) ^ bytes[i]);
                crc = (crc >> 8) ^ _table[index];
            }
            return ~crc;
        }

        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            return BitConverter.GetBytes(ComputeChecksum(bytes));
        }

        public Crc32()
        {
            uint polynomial = 0xEDB88320;
            _table = new uint[256];
            uint entry = 0;
            for (uint i = 0; i < _table.Length; i++)
            {
                entry = i;
                for (int j = 8; j > 0; j--)
                {
                    if ((entry & 1) == 1)
                        entry = (entry >> 1) ^ polynomial;
                    else
                        entry >>= 1;
                }
                _table[i] = entry;
            }
        }
    }
}
