/*
 * Carries the image taken from the clipboard to the handlers of the clipboard viewer's event. The
 * image is set in the constructor and only read afterwards.
 */
using System;
using System.Drawing;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// クリップボードに画像が置かれたときのイベントの内容
    /// </summary>
    public class ClipboardEventArgs : EventArgs
    {
        /// <summary>クリップボードの画像</summary>
        public Image Image { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="image">クリップボードの画像</param>
        public ClipboardEventArgs(Image image)
        {
            this.Image = image;
        }
    }
}
