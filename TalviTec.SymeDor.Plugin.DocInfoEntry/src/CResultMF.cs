/*
 * Defines this module's detail bytes and maps them to display messages. Create passes a
 * caller-given level, the MSG_MF tag, a type, a detail and a result to CResultCommon.Create, and
 * GetModuleMessage selects a resource string from the detail byte alone.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// MakeFolio結果コード詳細コード説明
    /// <para>※他RelateToPfmodule以外からのインスタンス生成不可</para>
    /// </summary>
    public class CResultMF : CResultCommon
    {
        #region 定数定義

        /// <summary> 詳細情報未使用 </summary>
        public const byte DETAIL_NONE = 0x00;

        /// <summary>使用禁止（PreviewView (SymeDorビューワ・プレビュー) ウィンドウの表示位置の取得に失敗した場合）</summary>
        public const byte DETAIL_VIEWPOS = 0x01;

        // 有効なプレビュー情報ではない場合
        public const byte DETAIL_INFO_PREVIEW_INV = 0x51;

        // ドキュメント情報のみの情報が存在しない場合
        public const byte DETAIL_NODOCTYPE = 0x52;

        // APIのエラーが発生した場合
        public const byte DETAIL_APIERROR = 0x53;

        #endregion

        #region メソッド定義

        /// <summary>
        /// 結果コードを生成する。
        /// </summary>
        /// <param name="argLevel">システム通知レベル</param>
        /// <param name="argErrType">エラータイプ</param>
        /// <param name="argDetail">詳細区分</param>
        /// <param name="argResult">戻り値結果</param>
        /// <returns>作成された拡張戻り値</returns>
        public static ulong Create(byte argLevel, byte argErrType, byte argDetail, int argResult)
        {
            // Unlike CResultDC.Create, there is no success check or logging; the arguments go
            // straight to the inherited five-argument Create with MSG_MF fixed.
            ulong result = Create(argLevel, MSG_MF, argErrType, argDetail, argResult);
            return result;
        }

        /// <summary>
        /// MakeFolio モジュールエラーメッセージを取得する
        /// </summary>
        /// <param name="resultCode">結果コード</param>
        /// <returns>エラーメッセージ</returns>
        public static string GetModuleMessage(ulong resultCode)
        {
            string message = string.Empty;

            // Only the detail is read; the level, type and API result do not change the text.
            switch (GetDetailCode(resultCode))
            {
                case DETAIL_VIEWPOS:
                    message = Properties.Resources.DISP_MESSAGE_INFO_VIEWPOS;
                    break;

                case DETAIL_INFO_PREVIEW_INV:
                    message = Properties.Resources.DISP_MESSAGE_INFO_PreviewInv;
                    break;
                case DETAIL_NODOCTYPE:
                    message = Properties.Resources.DISP_MESSAGE_ERROR_DocInfoInv;
                    break;
                case DETAIL_APIERROR:
                    message = Properties.Resources.DISP_MESSAGE_ERROR_WARNING;
                    break;
                // DETAIL_NONE has no case, so a code carrying it gets the critical message, as
                // does any undefined detail.
                default:
                    message = Properties.Resources.DISP_MESSAGE_ERROR_CRITICAL;
                    break;
            }

            return message;
        }

        #endregion
    }
}
