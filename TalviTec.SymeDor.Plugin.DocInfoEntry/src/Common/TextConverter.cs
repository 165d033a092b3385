/*
 * Maps text to its half-width form by calling the Windows LCMapStringW function with the current
 * culture's locale identifier. The public entry point passes the LCMAP_HALFWIDTH flag to a private
 * helper, which calls the native function twice. The first call learns the output length, and the
 * second writes the mapped characters into a space-filled string of at least that size. The
 * MapFlags enum mirrors the function's mapping flags, but only the half-width flag is used by the
 * code here.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    internal static class TextConverter
    {
        #region Public methods

        /// <summary>
        /// A null argument fails with NullReferenceException when Convert reads str.Length.
        /// </summary>
        public static string Zenkaku2Hankaku(string str)
        {
            return Convert(str, MapFlags.LCMAP_HALFWIDTH);
        }

        #endregion

        #region Native methods

        /// <summary>
        /// 文字列をマッピングする
        /// </summary>
        private class NativeMethods
        {
            /// <summary>
            /// This is the Unicode variant, so cchSrc and cchDest count UTF-16 characters. A
            /// cchDest of 0 makes the function return the required destination size without writing
            /// anything.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "LCMapStringW")]
            public static extern int LCMapStringW(int Locale,
                uint dwMapFlags,
                [MarshalAs(UnmanagedType.LPWStr)] string lpSrcStr,
                int cchSrc,
                [MarshalAs(UnmanagedType.LPWStr)] string lpDestStr,
                int cchDest);
        }

        #endregion

        #region Private methods

        private static string Convert(string str, MapFlags flags)
        {
            // Size query: a null destination with length 0 returns how many characters the mapping
            // needs. For example, full-width パ needs 2, because it becomes ﾊ plus ﾟ.
            int length = NativeMethods.LCMapStringW(CultureInfo.CurrentCulture.LCID, (uint)flags, str, str.Length, null, 0);
            // The buffer is never shorter than the source, and the size query returns 0 on
            // failure, in which case the source length is used instead. For パ, Math.Max(2, 1)
            // gives 2.
            var result = new string(' ', Math.Max(length, str.Length));
            // The second call maps into the buffer and uses its whole length as the capacity. The
            // locale is read again from the current culture, so both calls use the same LCID
            // unless the culture changes between them.
            NativeMethods.LCMapStringW(CultureInfo.CurrentCulture.LCID, (uint)flags, str, str.Length, result, result.Length);
            return result;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// マッピングオプション
        /// </summary>
        /// <remarks>
        /// https://docs.microsoft.com/en-us/windows/win32/api/winnls/nf-winnls-lcmapstringw の lpMapFlags から
        /// </remarks>
        public enum MapFlags : uint
        {
            /// <summary>
            /// 大文字小文字を区別しない（比較のみ）
            /// </summary>
            NORM_IGNORECASE = 0x00000001,

            /// <summary>
            /// 発音区別符合を区別しない「'あ'と'ぁ'が同一視され、'パ'と'バ'が同一視される」
            /// </summary>
            /// <remarks>ひらがなにはアクセント記号が付かないので本質的に区別しない</remarks>
            NORM_IGNORENONSPACE = 0x00000002,

            /// <summary>
            /// 記号を区別しない
            /// </summary>
            NORM_IGNORESYMBOLS = 0x00000004,

            /// <summary>
            /// 小文字に変換する
            /// </summary>
            LCMAP_LOWERCASE = 0x00000100,

            /// <summary>
            /// 大文字に変換する
            /// </summary>
            LCMAP_UPPERCASE = 0x00000200,

            /// <summary>
            /// ソートキーに変換する
            /// </summary>
            LCMAP_SORTKEY = 0x00000400,

            /// <summary>
            /// バイト反転形式で結果を返す
            /// </summary>
            LCMAP_BYTEREV = 0x00000800,

            /// <summary>
            /// 記号の並び順
            /// </summary>
            /// <remarks>「_」<「A」</remarks>
            SORT_STRINGSORT = 0x00001000,

            /// <summary>
            /// ひらがな・半角カナ・全角カナの区別をなくす
            /// </summary>
            NORM_IGNOREKANATYPE = 0x00010000,

            /// <summary>
            /// 全角半角文字の区別をなくす
            /// </summary>
            NORM_IGNOREWIDTH = 0x00020000,

            /// <summary>
            /// ひらがなに変換
            /// </summary>
            LCMAP_HIRAGANA = 0x00100000,

            /// <summary>
            /// カタカナに変換
            /// </summary>
            LCMAP_KATAKANA = 0x00200000,

            /// <summary>
            /// 半角文字に変換
            /// </summary>
            /// <remarks>「パ」「0」 → 「ﾊﾟ」「0」</remarks>
            LCMAP_HALFWIDTH = 0x00400000,

            /// <summary>
            /// 全角文字に変換
            /// </summary>
            LCMAP_FULLWIDTH = 0x00800000,

            /// <summary>
            /// 言語固有なアルゴリズムのごとに大文字小文字を変換
            /// </summary>
            /// <remarks>ジョージア語やアルメニア語が該当</remarks>
            LCMAP_LINGUISTIC_CASING = 0x01000000,

            /// <summary>
            /// 簡略中国語への適用
            /// </summary>
            LCMAP_SIMPLIFIED_CHINESE = 0x02000000,

            /// <summary>
            /// 繁体中国語への適用
            /// </summary>
            LCMAP_TRADITIONAL_CHINESE = 0x04000000,
        }

        #endregion
    }
}
