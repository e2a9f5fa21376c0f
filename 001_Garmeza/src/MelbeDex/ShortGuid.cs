/*
 * Converts a Guid to and from 22 base-64 digits taken from a 64-character alphabet. The 128 bits
 * fall into six groups. The top 8 bits of data1 take 2 digits, and five 24-bit groups take 4
 * digits each, so 2 + 5×4 = 22. ToShortString and FromShortString do this split in opposite
 * directions, with the digit helpers handling one group at a time.
 */
using System;
using System.Text;

internal static class ShortGuid {
    private static string alphabet = ResourceStrings.LookupString(-337329208);

    public static Guid FromShortString(string value) {
        uint[] parts = new uint[6];
        // Null gives Guid.Empty. Text containing the looked-up separator goes to the standard Guid
        // parser instead.
        if (value == null) {
            return Guid.Empty;
        }
        if (value.Contains(ResourceStrings.LookupString(-337329153))) {
            return new Guid(value);
        }
        value = value.Trim(new char[] { '\'' });
        if (value.Length != 22) {
            throw new ArgumentException(ResourceStrings.LookupString(-337329657) + value);
        }
        int offset = 0;
        int length = 2;
        // Chunks start at offsets 0, 2, 6, 10, 14 and 18, with length 2 first and 4 after.
        for (int i = 0; i < 6; i++) {
            string chunk = value.Substring(offset, length);
            offset += length;
            length = 4;
            parts[i] = DecodeDigits(chunk);
        }
        // Part 0 gives data1's top byte. Part 2 packs data2 with data3's high byte, and part 3
        // packs data3's low byte with bytes 8 and 9.
        uint data1 = parts[0] * 16777216u + parts[1];
        ushort data2 = (ushort)(parts[2] / 256u);
        ushort data3 = (ushort)(parts[2] % 256u * 256u + parts[3] / 65536u);
        byte b0 = (byte)(parts[3] / 256u % 256u);
        byte b1 = (byte)(parts[3] % 256u);
        byte b2 = (byte)(parts[4] / 65536u);
        byte b3 = (byte)(parts[4] / 256u % 256u);
        byte b4 = (byte)(parts[4] % 256u);
        byte b5 = (byte)(parts[5] / 65536u);
        byte b6 = (byte)(parts[5] / 256u % 256u);
        byte b7 = (byte)(parts[5] % 256u);
        return new Guid(data1, data2, data3, b0, b1, b2, b3, b4, b5, b6, b7);
    }

    public static string ToShortString(Guid guid) {
        uint[] parts = new uint[6];
        byte[] bytes = guid.ToByteArray();
        uint data1 = BitConverter.ToUInt32(bytes, 0);
        ushort data2 = BitConverter.ToUInt16(bytes, 4);
        ushort data3 = BitConverter.ToUInt16(bytes, 6);
        parts[0] = data1 / 16777216u;
        parts[1] = data1 % 16777216u;
        parts[2] = data2 * 256u + (uint)(data3 / 256);
        parts[3] = (uint)(data3 % 256 * 65536) + bytes[8] * 256u + bytes[9];
        parts[4] = bytes[10] * 65536u + bytes[11] * 256u + bytes[12];
        parts[5] = bytes[13] * 65536u + bytes[14] * 256u + bytes[15];
        // An empty Guid encodes as 22 copies of the alphabet's first character.
        StringBuilder builder = new StringBuilder();
        int length = 2;
        for (int i = 0; i < 6; i++) {
            builder.Append(EncodeDigits(parts[i], length));
            length = 4;
        }
        return builder.ToString();
    }

    private static string EncodeDigits(uint value, int length) {
        char[] digits = new char[length];
        uint remaining = value;
        for (int i = 0; i < length; i++) {
            // Fills from the right, so the most significant digit comes first; 171 in two digits
            // gives alphabet[2] then alphabet[43], since 171 = 2×64 + 43.
            digits[length - i - 1] = alphabet[(int)(remaining % 64u)];
            remaining /= 64u;
        }
        // A leftover remainder means the value needs more digits than allowed; 4096 in two digits
        // leaves 1.
        if (remaining != 0u) {
            throw new ArgumentException(ResourceStrings.LookupString(-337329568));
        }
        return new string(digits);
    }

    private static uint DecodeDigits(string digits) {
        int length = digits.Length;
        if (length > 4) {
            throw new ArgumentException(ResourceStrings.LookupString(-337329590));
        }
        uint result = 0u;
        // Reads the most significant digit first, finding each character by linear search.
        for (int i = 0; i < length; i++) {
            int index = -1;
            for (int j = 0; j < 64; j++) {
                if (alphabet[j] == digits[i]) {
                    index = j;
                    break;
                }
            }
            if (index == -1) {
                throw new ArgumentException(ResourceStrings.LookupString(-337329590));
            }
            result = result * 64u + (uint)index;
        }
        return result;
    }
}
