/*
 * Computes a 16-bit CRC (MSB first, polynomial 0x1021, start value 0xFFFF, no final XOR) over
 * length bytes of data beginning at startIndex.
 */
namespace display_viewer.com {
    public class GeniCrcUtil {
        public static ushort Calc(byte[] data, int startIndex, int length) {
            ushort crc = 0xffff;
            foreach (byte b in data) {
                if (startIndex-- > 0)
                    continue;
                // A range running past the array's end stops at its end, and length 0 returns
                // 0xFFFF.
                if (length-- <= 0)
                    break;

                crc ^= (ushort)(b << 8);
                for (int j = 0; j < 8; ++j)
                    if ((crc & 0x8000) > 0)
                        crc = (ushort)((crc << 1) ^ 0x1021);
                    else
                        crc <<= 1;
            }
            return crc;
        }
    }
}
