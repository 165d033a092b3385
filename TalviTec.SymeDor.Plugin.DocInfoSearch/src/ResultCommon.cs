/*
 * Packs the outcome of a document-info search step into one 64-bit code and unpacks it again. From
 * the top down, the level, module, return source and detail each take one byte, and the low 32
 * bits hold an API return value. Create returns 0 when the return source is TYPE_NONE. IsErr looks
 * only at that same byte, so the return source alone decides whether a code counts as an error.
 * Each getter masks out one field and shifts it down, and the constant groups supply the values
 * for the byte fields.
 */
using System;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    public class ResultCommon
    {
        // エラーレベル
        public const byte LEVEL_NONE       = 0;
        public const byte LEVEL_INFO       = 1;
        public const byte LEVEL_INFOYN     = 2;
        public const byte LEVEL_INFOPARAM  = 3;
        public const byte LEVEL_WARN       = 4;
        public const byte LEVEL_WARNYN     = 5;
        public const byte LEVEL_WARNPARAM  = 6;
        public const byte LEVEL_ERROR      = 7;
        public const byte LEVEL_ERRORPARAM = 8;
        public const byte LEVEL_INFO_EXIT  = 9;
        /// <summary>
        /// Levels run from 0 to 10 and fit the one-byte level field; Create places whatever byte it
        /// is given without checking it against this list.
        /// </summary>
        public const byte LEVEL_WARN_EXIT  = 10;

        // 出力元
        public const byte MOD_NONE      = 0;
        public const byte MOD_MAINFORM  = 1;
        public const byte MOD_FUNCCONT  = 2;
        public const byte MOD_DOCCONT   = 3;
        public const byte MOD_SETTING   = 4;
        public const byte MOD_SETINFO   = 5;
        public const byte MOD_FILEHDR   = 6;
        public const byte MOD_CSV       = 7;
        public const byte MOD_LOGT      = 8;
        public const byte MOD_PLUGIN    = 9;
        public const byte MOD_PLG_DIS   = 10;   // 文書情報検索プラグイン
        /// <summary>
        /// This alias has the same value, 3, as MOD_DOCCONT, so GetModuleID cannot tell the two
        /// apart.
        /// </summary>
        public const byte MOD_DETAIL_DOCCONT = MOD_DOCCONT;

        // 返却元
        public const byte TYPE_NONE     = 0;
        public const byte TYPE_LOCAL    = 1;
        public const byte TYPE_DWAPI    = 2;
        public const byte TYPE_PDFAPI   = 3;
        public const byte TYPE_LOG      = 4;
        public const byte TYPE_FILE     = 5;
        public const byte TYPE_CDS      = 6;
        public const byte TYPE_DSKCNT   = 7;
        public const byte TYPE_WIN      = 8;
        public const byte TYPE_DOC_CRIT = 9;    // 文書処理（種別不明・重大）
        public const byte TYPE_DOC_XDW  = 10;   // SymeDor文書
        public const byte TYPE_DOC_PDF  = 11;   // PDF文書

        // その他
        public const int API_NONE       = 0;

        public ResultCommon()
        {
        }

        ~ResultCommon()
        {
        }

        /**
         * 文書情報検索機能の処理結果コード作成
         *
         * @param[in] level エラーレベル
         * @param[in] module モジュールID
         * @param[in] type 呼び出し元
         * @param[in] detail 詳細情報
         * @param[in] api API戻り値
         * @return 処理結果コード
         */
        public static System.UInt64 Create(byte arglevel, byte argModuleID, byte argErrType,
                     byte argDetail, Int32 argResult)
        {

            byte level = arglevel;
            byte moduleId = argModuleID;
            byte type = argErrType;
            byte detail = argDetail;
            // Worked example: level 7, module 10, type 11, detail 1 and api -1 pack to
            // 0x070A0B01FFFFFFFF. The negative api value is sign-extended by the ulong cast, and
            // the 0xFFFFFFFF mask then keeps only the low 32 bits.
            Int32 apiCode = argResult;

            // エラーがない場合は処理結果コードを作らない
            if(argErrType == TYPE_NONE) return 0;

            // LLMMTTDDRRRRRRRR
            //  LL：(1byte)レベル
            //　MM：(1byte) モジュールID
            //　TT：(1byte) 返却元
            //　DD：(1byte) 返却詳細
            //　RRRRRRRR：(4byte)APIのエラーコードまたは0
            return (ulong)level << 56 & 0xFF00000000000000 |
                (ulong)moduleId << 48 & 0x00FF000000000000 |
                (ulong)type << 40 & 0x0000FF0000000000 |
                (ulong)detail << 32 & 0x000000FF00000000 |
                (ulong)apiCode & 0x00000000FFFFFFFF;
        }

        /**
         * 文書情報検索機能の処理結果コードの判定
         *
         * @param[in] resultCode 処理結果コード
         * @retval true エラーあり
         * @retval false エラーなし
         */
        public static bool IsErr(ulong resultCode)
        {
            // Only bits 40–47, the return-source byte, are tested here, so level, module, detail
            // or API bits never make a code count as an error on their own.
            if((resultCode & 0x0000FF0000000000) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /**
         * 文書情報検索機能の処理結果コードからエラーレベル取得
         *
         * @param[in] resultCode 処理結果コード
         * @return エラーレベル
         */
        public static byte GetErrorLevel(ulong resultCode)
        {
            // Shifting right by 56 after masking moves the top byte into the low byte, so
            // 0x070A0B01FFFFFFFF yields 7.
            return (byte)((resultCode & 0xFF00000000000000) >> 56);
        }

        /**
         * 文書情報検索機能の処理結果コードからモジュールID取得
         *
         * @param[in] resultCode 処理結果コード
         * @return モジュールID
         */
        public static byte GetModuleID(ulong resultCode)
        {
            return (byte)((resultCode & 0x00FF000000000000) >> 48);
        }

        /**
         * 文書情報検索機能の処理結果コードから呼出元取得
         *
         * @param[in] resultCode 処理結果コード
         * @return 呼出元
         */
        public static byte GetTypeCode(ulong resultCode)
        {
            // This byte is nonzero exactly when IsErr returns true for the same code.
            return (byte)((resultCode & 0x0000FF0000000000) >> 40);
        }

        /**
         * 文書情報検索機能の処理結果コードから詳細情報取得
         *
         * @param[in] resultCode 処理結果コード
         * @return 詳細情報
         */
        public static byte GetDetailCode(ulong resultCode)
        {
            return (byte)((resultCode & 0x000000FF00000000) >> 32);
        }

        /**
         * 文書情報検索機能の処理結果コードからAPI戻り値取得
         *
         * @param[in] resultCode 処理結果コード
         * @return API戻り値
         */
        public static int GetApiCode(ulong resultCode)
        {
            // Casting the masked low word back to int restores the signed API value, so a stored
            // 0xFFFFFFFF comes back as -1.
            return (int)(resultCode & 0x00000000FFFFFFFF);
        }

        /**
         * 文書情報検索機能の処理結果コードからモジュールメッセージ文字列を取得
         *
         * @param[in] resultCode 処理結果コード
         * @return モジュールメッセージ文字列
         */
        public static string GetModuleMessage(ulong resultCode)
        {
            return string.Empty;
        }
    }
}
