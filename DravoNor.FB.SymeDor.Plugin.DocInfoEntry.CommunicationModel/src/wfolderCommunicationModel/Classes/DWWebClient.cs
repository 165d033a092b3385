/*
 * Extends WebClient so that each request it creates offers every certificate in the current user's
 * personal ("My") store as a client certificate. It also registers a server-certificate check that
 * accepts a server only when validation reports no SSL policy errors.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
 
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// 	<para>Name : DWWebClient</para>
    /// 	<para>Tnヲ]P : DWVC</para>
    /// 	<para></para>
    /// 	<para>Creation date     : 2013/05/30</para>
    /// </summary>
    /// <remarks>
    /// 	<para>Update history    : yyyy/mm/dd XXXXXXXX</para>
    /// </remarks>
    public class DWWebClient : WebClient
    {

        /// <summary>
        /// 	<para>ReN^</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        public DWWebClient()
        {
            // ServicePointManager's callback is process-wide, so the check also covers requests
            // that are not made through this class. Because it uses +=, each new instance adds one
            // more copy of the same handler.
            ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(RemoteCertificateValidate);
        }

        /// <summary>
        /// 	<para>擾</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        /// <returns></returns>
        protected override WebRequest GetWebRequest(System.Uri address)
        {
            // The cast assumes an HTTP or HTTPS address; an address that yields another WebRequest
            // type throws InvalidCastException here.
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);

            // The store is opened only long enough to take its certificate collection. Afterwards
            // every certificate in that collection is attached, without filtering by purpose or
            // expiry.
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2Collection collection = store.Certificates;
            store.Close();
            X509Certificate2Enumerator enumerator = collection.GetEnumerator();
            while(enumerator.MoveNext())
            {
                X509Certificate2 cert = enumerator.Current;
                request.ClientCertificates.Add(cert);
            }
            return request;
        }

        /// <summary>
        /// 	<para>؂p</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            // The connection is accepted only when there are no policy errors: no name mismatch,
            // no missing certificate and no chain error.
            return error == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
