using System;

namespace ImageFormatter
{
    public class BitmapFactory
    {
        /// <summary>
        /// Turns pairs of hex digits into bytes; spaces are ignored.
        /// </summary>
        public static byte[] StrToHexBytes(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }
    }
}
