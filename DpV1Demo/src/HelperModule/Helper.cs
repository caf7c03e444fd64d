using System;
using System.IO;
using System.Text;

namespace HelperModule
{
    /// <summary>
    /// Conversions and file checks the demos share.
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// The text as a signed-byte array of the given length, zero-filled, as a native name field holds it.
        /// </summary>
        public static sbyte[] ConvertStringToSByte(String text, int length)
        {
            sbyte[] result = new sbyte[length];
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            Buffer.BlockCopy(bytes, 0, result, 0, Math.Min(bytes.Length, length));
            return result;
        }

        /// <summary>
        /// The attributes of a file or folder; 0xFFFFFFFF (invalid file attributes) when the path does not exist.
        /// </summary>
        public static uint GetFileAttributes(String path)
        {
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                return 0xFFFFFFFF;
            }
            return (uint)File.GetAttributes(path);
        }
    }
}
