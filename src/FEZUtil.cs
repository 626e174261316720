/*
 * Static helpers that move values between byte arrays, chars, strings and integers written in hex,
 * decimal or binary. Byte-to-char conversion maps each byte straight to the char with the same
 * code, while string-to-byte conversion encodes UTF-8. Integers are packed and unpacked as four
 * little-endian bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace FEZConfig
{
    public static class FEZUtil
    {

        public static char[] ConvertByteToCharArray(byte[] data)
        {
            char[] result = new char[data.Length];

            // Each byte becomes the char with the same numeric value, so 0xE9 gives U+00E9 and no
            // multi-byte decoding takes place.
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (char)data[i];
            }

            return result;
        }

        public static char[] ConvertByteToCharArray(byte[] data, int index, int size)
        {
            char[] result = new char[size];

            // Copies size bytes starting at index, and throws if index + size runs past the end of
            // data.
            for (int i = index; i < (index + size); i++)
            {
                result[i - index] = (char)data[i];
            }

            return result;
        }

        public static byte[] ConvertIntToByteArray(int value)
        {
            // Least significant byte first, so 0x12345678 gives 78 56 34 12.
            return new byte[] { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(((uint)value) >> 24) };
        }

        public static int ConvertByteToInt(byte[] array, int startPos)
        {
            // Reads four bytes little-endian, undoing ConvertIntToByteArray, and needs startPos +
            // 3 to be within the array.
            return ((int)array[startPos + 0]) | ((int)array[startPos + 1] << 8) | ((int)array[startPos + 2] << 16) | ((int)array[startPos + 3] << 24);
        }

        public static bool FindSubString(string text, string substring)
        {
            return text.Contains(substring);
        }
        public static bool FindSubString(string text, string substring, bool compare_upperlower)
        {
            // Case-insensitive matching is done by upper-casing both strings with the current
            // culture.
            if (compare_upperlower == false)
            {
                text = text.ToUpper();
                substring = substring.ToUpper();
            }
            return text.Contains(substring);
        }

		public static string HexToBinary(string HexValue)
		{
			int decValue = Convert.ToInt32(HexValue, 16);
			// Gives base-2 digits with no leading zeros, so "A" gives "1010", and a negative value
			// gives all 32 two's-complement bits.
			string binary = Convert.ToString(decValue, 2);
			return binary;
		}

		public static string DecToBinary(string DecValue)
		{
			int decValue = Convert.ToInt32(DecValue, 10);
			string binary = Convert.ToString(decValue, 2);
			return binary;
		}

        public static string IntToStringHex(long DecValue)
        {
            return DecValue.ToString("X");
        }

        public static string ConvertByteToString(byte[] data)
        {
            return new string(FEZUtil.ConvertByteToCharArray(data));
        }

        public static string ConvertByteToString(byte[] data, int index, int size)
        {
            return new string(FEZUtil.ConvertByteToCharArray(data, index, size));
        }

        public static byte[] ConvertStringToByte(string text)
        {
           // Characters above U+007F take several bytes here, so the result can be longer than
           // text.
           return UTF8Encoding.UTF8.GetBytes(text);
        }

        public static int HexStringToInt(string textHex)
        {
            int textInt = 0;
            if (textHex != null)
            {
                if (textHex.Length > 0)
                {
                    // A bare "0x" is not stripped and then fails to parse, giving 0.
                    if (textHex.Length > 2)
                    {
                        if ((textHex[0] == '0') && ((textHex[1] == 'x') || (textHex[1] == 'X')))
                        {
                            textHex = textHex.Substring(2); // strips the leading 0x
                        }
                    }
                    
                }

            }
            try
            {
                textInt = int.Parse(textHex, NumberStyles.HexNumber);
            }
            catch
            {
                textInt = 0;
            }
            return textInt;
        }

        public static int StringToInt (string textInput)
        {
            return Convert.ToInt32 (textInput);
        }

        public static int BinStringToInt(string textBin)
        {
            Int64 int64Value = Convert.ToInt64(textBin, 2);
            // The value is parsed as 64 bits and then keeps only its low 32 bits.
            int intValue = (int)int64Value;
            return intValue;
        }


		public static string DecToBinary(long Decimal)
		{
			long remainder;
			string result = "";

			// Zero or a negative value skips the loop and returns an empty string.
			while (Decimal > 0)
			{
				// Bits are collected least significant first, so 6 builds "011", which is reversed
				// below to "110".
				remainder = Decimal % 2;
				result = result + remainder;
				Decimal /= 2;
			}            

			char[] charArray = result.ToCharArray();
			Array.Reverse(charArray);
			result = new string(charArray);
			return result;
		}
    }
}
