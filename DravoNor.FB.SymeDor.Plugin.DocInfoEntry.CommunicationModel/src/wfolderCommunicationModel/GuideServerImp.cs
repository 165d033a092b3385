using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    /// <summary>
    /// Cabinet list service. Cabinets are always listed for the signed-in user, so both calls ask
    /// the document service for the cabinets of the sign-in.
    /// </summary>
    [ComVisible(true)]
    [Guid("5C0B6D8E-2F4A-4E1B-9C37-8A1D2E6F4B10")]
    public class GuideServerImp : IGuideServer
    {
        /// <summary>
        /// キャビネットリスト取得
        /// </summary>
        public void GetCabinetList(CheckInfo checkInfo, CommunicationOptions options, out CabinetItem[] cabinetArray)
        {
            GetCabinetListFromSPFAuth(checkInfo, options, out cabinetArray);
        }

        /// <summary>
        /// SPF認証でのキャビネットリスト取得
        /// </summary>
        public void GetCabinetListFromSPFAuth(CheckInfo checkInfo, CommunicationOptions options, out CabinetItem[] cabinetArray)
        {
            new DocumentServiceImp().GetCabinetListFromSPFAuth(checkInfo, options, out cabinetArray);
        }
    }
}
