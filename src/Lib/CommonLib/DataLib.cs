/*
 * Null-tolerant string helpers for database values: null and DBNull both become an empty string,
 * and HasStringValue is true only when that text is not empty.
 */
using System;

namespace Winton.Jalbevik.Lib.CommonLib
{
    /// <summary>資料處理共用函式</summary>
    public static class DataLib
    {
        /// <summary>將物件轉成字串；null 或 DBNull 傳回空字串</summary>
        /// <param name="AValue">物件</param>
        public static string ObjectToString(object AValue)
        {
            if (AValue == null || AValue == DBNull.Value) return string.Empty;
            return AValue.ToString();
        }

        /// <summary>物件是否有字串值（非 null、非 DBNull、非空字串）</summary>
        /// <param name="AValue">物件</param>
        public static bool HasStringValue(object AValue)
        {
            return ObjectToString(AValue).Length > 0;
        }
    }
}
