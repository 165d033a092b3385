/*
 * Reuses every XdwDocument operation unchanged, and both constructors only forward to the base
 * ones.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// SymeDorコンテナ(xct)。デスクのツールキットではxdwと同じ操作で読み書きします。
    /// </summary>
    class XctDocument : XdwDocument
    {
        public XctDocument()
        {
        }

        public XctDocument(string argFilePath) : base(argFilePath)
        {
        }
    }
}
