/*
 * Computes the standard reflected CRC-32 (polynomial 0xEDB88320, as in zip and gzip) of a byte
 * array, using a 256-entry table that each instance builds once in its constructor.
 */
using System;

namespace SuperSyncServerInterface
{
    public class Crc32
    {
        uint[] _table = new uint[256];

        public Crc32()
        {
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                _table[i] = c;
            }
        }

        public uint ComputeChecksum(byte[] bytes)
        {
            // The register starts with all bits set and is inverted on return; for the ASCII bytes
            // "123456789" the result is 0xCBF43926.
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
                crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
