/*
 * Binds the hllapi entry point of pcshll32. A StringBuilder goes straight through, while string or
 * char data is copied through a NUL-padded Latin-1 byte buffer that the DLL can write into.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ProdEhllapi
{
    internal static class NativeMethods
    {
        [DllImport("pcshll32", EntryPoint = "hllapi")]
        public static extern int hllapi(ref int functionId, StringBuilder data, ref int length, ref int returnCode);

        [DllImport("pcshll32", EntryPoint = "hllapi")]
        private static extern int hllapi(ref int functionId, byte[] data, ref int length, ref int returnCode);

        // A ref string would reach the DLL as a pointer to a pointer
        public static int hllapi(ref int functionId, ref string data, ref int length, ref int returnCode)
        {
            // Code page 28591 is ISO-8859-1, which maps each character up to 255 to one byte, so
            // byte and character positions line up.
            Encoding latin1 = Encoding.GetEncoding(28591);
            // Padding to max(data.Length, length) + 1 leaves room for length bytes and a trailing
            // NUL: "AB" with length 5 gives 6 bytes, AB and four NULs.
            byte[] buffer = latin1.GetBytes(data.PadRight(Math.Max(data.Length, length) + 1, '\0'));
            int result = hllapi(ref functionId, buffer, ref length, ref returnCode);
            // Only data.Length characters come back, so with "AB" anything the DLL wrote past the
            // second byte is dropped.
            data = latin1.GetString(buffer, 0, data.Length);
            return result;
        }

        public static int hllapi(ref int functionId, ref char data, ref int length, ref int returnCode)
        {
            string buffer = data.ToString();
            return hllapi(ref functionId, ref buffer, ref length, ref returnCode);
        }
    }
}
