namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// Evidence values uploaded with a document into an evidence (efsm) drawer.
    /// </summary>
    public class EfsmFileEvidenceInfoObject
    {
        public string transactionAmount;
        public string transactionDate;
        public string customer;
        public string ledgerNumber;
        public string ledgerType;
        public string ledgerRemarks;
    }
}
