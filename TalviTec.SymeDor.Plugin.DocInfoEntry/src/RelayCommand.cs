namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// ClipboardEventHandlerのデリゲートです。
    /// </summary>
    /// <param name="sender">RegistControlのインスタンス</param>
    /// <param name="ev">イベントの内容</param>
    public delegate void cbEventHandler(object sender, ClipboardEventArgs ev);
}
