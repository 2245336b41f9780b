/*
 * Converts Traditional Chinese text to Simplified by handing its UTF-8 bytes to the native OpenCC
 * library. One converter handle, opened with the t2s.json configuration, is shared by every call;
 * each call copies the native result into managed memory, frees it and decodes it as UTF-8.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Winton.Jalbevik.Components
{
    /// <summary>繁體中文轉簡體中文：交給 OpenCC 函式庫以 t2s.json 轉換</summary>
    public static class Big5GbConverter
    {
        private static IntPtr _Converter = opencc_open("t2s.json");

        [DllImport("opencc")]
        private static extern IntPtr opencc_open(string AConfigFileName);

        [DllImport("opencc")]
        private static extern IntPtr opencc_convert_utf8(IntPtr AConverter, byte[] AInput, UIntPtr ALength);

        [DllImport("opencc")]
        private static extern void opencc_convert_utf8_free(IntPtr AText);

        /// <summary>將繁體字串轉成簡體字串</summary>
        /// <param name="AText">繁體字串</param>
        public static string ConvertToGb(string AText)
        {
            byte[] lInput = Encoding.UTF8.GetBytes(AText);
            IntPtr lOutput = opencc_convert_utf8(_Converter, lInput, (UIntPtr)lInput.Length);
            int lLength = 0;
            while (Marshal.ReadByte(lOutput, lLength) != 0) lLength++;
            byte[] lBytes = new byte[lLength];
            Marshal.Copy(lOutput, lBytes, 0, lLength);
            opencc_convert_utf8_free(lOutput);
            return Encoding.UTF8.GetString(lBytes);
        }
    }
}
