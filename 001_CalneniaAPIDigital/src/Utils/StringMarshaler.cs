using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace NativeInterop
{
    internal static class NativeStringMarshal
    {
        /// <summary>
        /// Marshal string to an unmanaged IntPtr
        /// </summary>
        /// <param name="str"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static IntPtr StringToHGlobal(string str, Encoding encoding)
        {
            Encoder _encoder = encoding.GetEncoder();

            byte[] byteArray = new byte[encoding.GetByteCount(str) + 1];
            encoding.GetBytes(str, 0, str.Length, byteArray, 0);
            IntPtr ptr = Marshal.AllocHGlobal(new IntPtr(byteArray.Length));
            Marshal.Copy(byteArray, 0, ptr, byteArray.Length);
            return ptr;
        }

        /// <summary>
        /// Marshal string from an unmanaged IntPtr
        /// </summary>
        /// <param name="ptr"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public unsafe static string PtrToStringWithEncoding(IntPtr ptr, Encoding encoding)
        {
            int lenght = GetStringLength(ptr);
            return new String((sbyte*)ptr.ToPointer(), 0, lenght, encoding);
        }

        /// <summary>
        /// Marshal string from an unmanaged IntPtr in the system default encoding
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns></returns>
        public unsafe static string PtrToString(IntPtr ptr)
        {
            int lenght = GetStringLength(ptr);
            return new string((sbyte*)ptr.ToPointer(), 0, lenght);
        }

        /// <summary>
        /// Marshal byte array from an unmanaged intPtr
        /// </summary>
        /// <param name="ptr"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static byte[] CopyToByteArray(IntPtr ptr, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy(ptr, bytes, 0, length);
            return bytes;
        }

        /// <summary>
        /// Get native string char count
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns></returns>
        public unsafe static int GetStringLength(IntPtr ptr)
        {
            byte* input = (byte*)ptr.ToPointer();

            int lenght = 0;
            while (input[lenght] != 0)
                lenght++;

            return lenght;
        }

    }
}
