namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 文書のカラー白黒属性値にタイプ文字列を割り当てる
    /// </summary>
    public class PriorityAttributeInfo
    {
        /// <summary>
        /// 白黒（速度優先）
        /// </summary>
        public const int PRIORITY_MONO_SPEED = 0;

        /// <summary>
        /// 白黒（精度優先）
        /// </summary>
        public const int PRIORITY_MONO_ACCURACY = 1;

        /// <summary>
        /// カラー
        /// </summary>
        public const int PRIORITY_COLOR = 2;

        /// <summary>
        /// カラー白黒属性の表示用文字列
        /// </summary>
        public static string[] strAttributeType = {
			Properties.Resources.COLORTYPE_0,	// 白黒（速度優先）
			Properties.Resources.COLORTYPE_1,	// 白黒（精度優先）
			Properties.Resources.COLORTYPE_2	// カラー
		};
    }
}
