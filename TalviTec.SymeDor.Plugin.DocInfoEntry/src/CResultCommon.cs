/*
 * Packs an error level, a module ID, a type code, a detail byte and a 32-bit API result into one
 * 64-bit code, and reads each field back out. The layout is: level in bits 56-63, module in 48-55,
 * type in 40-47, detail in 32-39, and result in 0-31. IsErr looks only at the type byte, so Create
 * returns 0 whenever the type is zero. GetIndicateMessage reads the module byte and passes the
 * whole code to that module's own message lookup. The constants below define the values used for
 * each field.
 */
using System;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    // エラーコードに付加する情報を扱うためのクラスです。

    public class CResultCommon
    {

        #region ■■■ メソッド ■■■ 

        // コンストラクタでは何もしません。
        public CResultCommon()
        {
            ; // 何もしません。
        }

        // デストラクタでは何もしません。
        ~CResultCommon()
        {
            ; // 何もしません。
        }

        // 64bit数値を作成する処理です。
        static public ulong Create( byte arglevel ,byte argModuleID , byte argErrType , byte argDetail , Int32 argResult )
        {
	        ulong work1;
	        ulong work2;
	        ulong work3;
	        ulong work4;
	        ulong work5;
	        ulong rec = 0;
	        // The type byte decides whether a code is an error, so a zero type discards every
	        // other argument and yields 0.
	        work5 = Convert.ToUInt64( argErrType );
	        if (work5 == 0)
	        {
		        return 0;
	        }
	        work1 = Convert.ToUInt64(arglevel) << 56;
	        work2 = Convert.ToUInt64(argModuleID) << 48;
	        work3 = Convert.ToUInt64(argErrType) << 40;
	        work4 = Convert.ToUInt64(argDetail) << 32;
	        // A negative result sign-extends here; for example, -1 becomes 0xFFFFFFFFFFFFFFFF. The
	        // mask on the next line keeps only the low 32 bits, so the result cannot overwrite the
	        // four upper fields.
	        work5 = unchecked((ulong)argResult);
	        work5 = ( work5 & 0xFFFFFFFF );
	        // Each mask keeps only the byte that belongs to its field. For example, Create(7, 3,
	        // 1, 2, -1) gives 0x07030102FFFFFFFF.
	        rec = (work1 & 0xff00000000000000) | (work2 & 0x00ff000000000000) | (work3 & 0x0000ff0000000000) | (work4 & 0x000000ff00000000) | work5;
	        return( rec );
        }

        // 処理結果がエラーかどうかを判定する処理です。
        public static bool IsErr( ulong resultCode )
        {
	        bool rec = false;
            ulong work;
	        // Only the type byte counts here, so a code with a nonzero level or result but a zero
	        // type is not an error.
	        work = resultCode & 0x0000ff0000000000;
	        if (work != 0)
	        {
		        rec = true;
	        }
	        return( rec );
        }

        // エラーレベルを取得する処理です。
        public static byte GetErrorLevel( ulong resultCode )
        {
            byte rec = 0;

            // For 0x07030102FFFFFFFF, shifting right by 56 leaves 0x07, which is LEVEL_ERROR.
            rec = (byte)((resultCode >> 56) & 0xff);

	        return(rec);
        }

        // モジュールIDを取得する処理です。
        public static byte GetModuleID( ulong resultCode )
        {
            byte rec = 0;

            rec = (byte)((resultCode >> 48) & 0xff);
	
	        return( rec );
        }

        // 種類コードを取得する処理です。
        public static byte GetTypeCode( ulong resultCode )
        {
            byte rec = 0;

            rec = (byte)((resultCode >> 40) & 0xff);
            
	        return( rec );
        }

        // 関数IDを取得する処理です。
        public static byte GetDetailCode( ulong resultCode )
        {
            byte rec = 0;

            rec = (byte)((resultCode >> 32) & 0xff);

	        return(rec);
        }

        // 結果を取得する処理です。
        public static int GetApiCode( ulong resultCode )
        {
            int rec = 0;
            
	        // The unchecked cast turns the low 32 bits back into a signed value, reversing Create;
	        // for example, 0xFFFFFFFF gives -1.
	        rec = unchecked((int)(0xffffffff & resultCode));
	
	        return( rec );
        }

        // エラー指摘メッセージを取得する処理です。
        public static string GetIndicateMessage( ulong resultCode )
        {
            string rec = string.Empty;
	        byte work;

	        // The module byte picks which class builds the message. MOD_NONE, MOD_SETTING and any
	        // unlisted value fall through the switch, and modules 6 to 9 have empty cases. In all
	        // of these, the result stays an empty string.
	        work = GetModuleID( resultCode );
	        switch(work)
	        {
            case CResultCommon.MOD_MAINFORM:
                rec = CResultMF.GetModuleMessage(resultCode);
                break;

            case CResultCommon.MOD_FUNCCONT:
                rec = CResultFM.GetModuleMessage(resultCode);
                break;

            case CResultCommon.MOD_DOCCONT:
                rec = CResultDC.GetModuleMessage(resultCode);
                break;
            case CResultCommon.MOD_SETINFO:
                // MOD_SETINFO is routed to CResultUC.
                rec = CResultUC.GetModuleMessage(resultCode);
                break;
            case CResultCommon.MOD_FILEHDR:
                break;
            case CResultCommon.MOD_CSV:
                break;
            case CResultCommon.MOD_LOGT:
                break;
            case CResultCommon.MOD_PLUGIN:
                break;
	        }

	        return( rec );
        }
        #endregion

        #region ■■■ モジュールIDの定義 ■■■ 

        // モジュールIDに設定する値の定義です。
        public const byte MOD_NONE = 0;
        /// <summary>
        /// These values go into the module byte, bits 48-55, and GetIndicateMessage switches on
        /// them.
        /// </summary>
        public const byte MOD_MAINFORM = 1;
        public const byte MOD_FUNCCONT = 2;
        public const byte MOD_DOCCONT = 3;
        public const byte MOD_SETTING = 4;
        public const byte MOD_SETINFO = 5;
        public const byte MOD_FILEHDR = 6;
        public const byte MOD_CSV = 7;
        public const byte MOD_LOGT = 8;
        public const byte MOD_PLUGIN = 9;

        // モジュールコードに設定する値の定義です。
        public const byte MSG_MF = MOD_MAINFORM;
        public const byte MSG_FM = MOD_FUNCCONT;
        public const byte MSG_DOCCONT = MOD_DOCCONT;
        #endregion

        #region ■■■ エラー種類の定義 ■■■ 

        // 種類コードに設定する値の定義です。ERR_NONE はエラーなしです。
        public const byte ERR_NONE = TYPE_NONE;
        public const byte ERR_CRITICAL = TYPE_LOCAL;
        public const byte ERR_CRITICAL_XDW = TYPE_DWAPI;
        public const byte ERR_CRITICAL_PDF = TYPE_PDFAPI;
        public const byte MODID_COMMON = TYPE_LOCAL;
        public const byte MODID_USERCONF = TYPE_FILE;

        // 詳細コードに設定する処理結果の定義です(CResultUC の詳細コードと同じ値)。
        public enum RESULT
        {
            /// <summary>
            /// Each member takes its value from a CResultUC constant, so changing one of those
            /// constants also changes this enum.
            /// </summary>
            RET_FAIL = CResultUC.DETAIL_UNKNOWN,
            RET_ARGUMENT_ERROR = CResultUC.DETAIL_INVARG,
            RET_COMMON_FAIL = CResultUC.DETAIL_XML_READ,
            RET_FILE_NOT_FOUND = CResultUC.DETAIL_FILE_READ,
            RET_PATH_NOT_FOUND = CResultUC.DETAIL_FILE_WRITE,
        }
        #endregion

        #region ■■■ エラー発生モジュール情報の定義 ■■■ 

        // 種類コードに設定する値の定義です。
        public const byte TYPE_NONE = 0;
        /// <summary>
        /// Any nonzero value here makes IsErr return true, and TYPE_NONE makes Create return 0.
        /// </summary>
        public const byte TYPE_LOCAL = 1;
        public const byte TYPE_DWAPI = 2;
        public const byte TYPE_PDFAPI = 3;
        public const byte TYPE_LOG = 4;
        public const byte TYPE_FILE = 5;
        public const byte TYPE_CDS = 6;
        public const byte TYPE_DSKCNT = 7;
        public const byte TYPE_WIN = 8;
        public const byte TYPE_SKYCOM = 9;
        public const byte TYPE_TRAY = 10;
        public const byte TYPE_WF = 11;
        #endregion

        #region ■■■ エラー発生理由情報の定義 ■■■ 

        // エラーレベルに設定する値の定義です。
        public const byte LEVEL_NONE = 0x00;
        public const byte LEVEL_INFO = 0x01;
        public const byte LEVEL_INFOYN = 0x02;
        public const byte LEVEL_INFOPARAM = 0x03;
        public const byte LEVEL_WARN = 0x04;
        public const byte LEVEL_WARNYN = 0x05;
        public const byte LEVEL_WARNPARAM = 0x06;
        public const byte LEVEL_ERROR = 0x07;
        public const byte LEVEL_ERRORPARAM = 0x08;
        public const byte LEVEL_INFO_EXIT = 0x09;
        public const byte LEVEL_WARN_EXIT = 0x0A;
        #endregion

        #region ■■■ その他の定義 ■■■ 

        // API結果WORK変数の初期化用定数です。
        public const int API_NONE = 0x00;
        #endregion

        #region ◆各モジュールに戻す戻り値

        // 各モジュールの処理結果情報を返す処理です。
        static public string GetModuleMessage( ulong resultCode )
        {
            // This always returns an empty string, whatever code is passed in.
            string rec = string.Empty;

            return rec;
        }
        #endregion

    }
}
