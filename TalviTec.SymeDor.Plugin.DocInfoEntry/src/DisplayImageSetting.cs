using System.Drawing;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 「読取りフォームの表示イメージ設定クラス」
    /// ユーザー定義ファイルの設定を行うクラス。
    /// </summary>
    public class DisplayImageSetting
    {
        #region "変数定義"
        /// <summary>
        /// 標準倍率（定数）
        /// </summary>
        private const int standardMagnification = 100;
        
        /// <summary>
        /// 表示モード初期値（定数）
        /// </summary>
        private const int defaultZoomType = -1;
        
        /// <summary>
        /// 画像回転角度（定数）
        /// </summary>
        private const int topLeftAngle = 0;

        /// <summary>
        /// 座標初期値（定数）
        /// </summary>
        private const int defaultCoordinate = 1000;        
        #endregion "変数定義"
        
        #region "プロパティ定義"
        /// <summary>
        /// 書類表示サイズプロパティ
        /// </summary>
        /// <value>
        /// 書類表示サイズの値
        /// </value>
        public int Magnification { get; set; }

        /// <summary>
        /// 書類種読込後の拡大表示サイズプロパティ
        /// </summary>
        /// <value>
        /// 書類種読込後の拡大表示サイズの値
        /// </value>
        public int ZoomType { get; set; }

        /// <summary>
        /// 書類画像確認の閲覧角度プロパティ
        /// </summary>
        /// <value>
        /// 書類画像確認の閲覧角度の値
        /// </value>
        public int ViewAngle { get; set; }
        
        /// <summary>
        /// 自動ページ送りのページ数プロパティ
        /// </summary>
        /// <value>
        /// 自動ページ送りのページ数の値
        /// </value>
        public int Page { get; set; }

        /// <summary>
        /// 書類画像の左上XY座標プロパティ
        /// </summary>
        /// <value>
        /// 書類画像の左上XY座標の値
        /// </value>
        public Point TopLeft { get; set; }

        /// <summary>
        /// 書類画像の右上XY座標プロパティ
        /// </summary>
        /// <value>
        /// 書類画像の右上XY座標の値
        /// </value>
        public Point TopRight { get; set; }

        /// <summary>
        /// 書類画像の左下XY座標プロパティ
        /// </summary>
        /// <value>
        /// 書類画像の左下XY座標の値
        /// </value>
        public Point BottomLeft { get; set; }

        /// <summary>
        /// 書類画像の右下XY座標プロパティ
        /// </summary>
        /// <value>
        /// 書類画像の右下XY座標の値
        /// </value>
        public Point BottomRight { get; set; }

        /// <summary>
        /// 表示の初期設定終理処理を行ったことを
        /// 示すフラグ
        /// </summary>
        public bool IsSetViewSettings { get; set; }
        #endregion "プロパティ定義"
                
        #region "public メソッド"
        /// <summary>
        /// 書類表示サイズ、書類回転角度、書類画像座標等の
        /// 設定値の初期化を行う。
        /// </summary>        
        public DisplayImageSetting()
        {
            // Defaults: 100 percent magnification, zoom mode -1 and rotation 0.
            Magnification = standardMagnification;
            ZoomType      = defaultZoomType;
            ViewAngle     = topLeftAngle;
            // All four corners start at (1000, 1000), so the corners only mark a real area once
            // they are set.
            TopLeft       = new Point( defaultCoordinate, defaultCoordinate );
            TopRight      = new Point( defaultCoordinate, defaultCoordinate );
            BottomLeft    = new Point( defaultCoordinate, defaultCoordinate );
            BottomRight   = new Point( defaultCoordinate, defaultCoordinate );
        }
        #endregion "public メソッド"
    }
}
