using System.Collections.Generic;
using System.Net;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Builds the invoker a service call goes through, and keeps what a session login returned
    /// per cabinet.
    /// </summary>
    public static class ProxyManager
    {
        /// <summary>
        /// Per cabinet: IRM flag and server version from the last login.
        /// </summary>
        private static readonly Dictionary<string, string[]> cookies = new Dictionary<string, string[]>();

        /// <summary>
        /// Makes an invoker for the cabinet of checkInfo, through the proxy of the options.
        /// </summary>
        public static WorkingFolderWebAPIInvoker CreateWorkingFolderWebApiInvoker(CheckInfo checkInfo, CommunicationOptions options)
        {
            IWebProxy proxy = null;
            if (options.proxyUseFlag)
            {
                WebProxy webProxy = new WebProxy(options.Host, options.Port);
                if (!string.IsNullOrEmpty(options.userName))
                {
                    webProxy.Credentials = new NetworkCredential(options.userName, options.password);
                }
                proxy = webProxy;
            }
            return new WorkingFolderWebAPIInvoker(checkInfo, options, proxy);
        }

        /// <summary>
        /// Keeps the IRM flag and version a login returned for a cabinet.
        /// </summary>
        public static void AddCookie(string cabinetId, string isIrmEnabled, string version)
        {
            lock (cookies)
            {
                cookies[cabinetId ?? string.Empty] = new string[] { isIrmEnabled, version };
            }
        }
    }
}
