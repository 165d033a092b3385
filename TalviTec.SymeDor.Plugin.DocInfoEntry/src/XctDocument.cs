namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// SymeDor container (xct); the desk toolkit reads and writes it as it does an xdw document.
    /// </summary>
    public class XctDocument : CXdwDocument
    {
    }
}
