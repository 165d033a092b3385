/*
 * Holds a folder's rules as a growable list of DetailRuleInformation and converts them to and from
 * the fixed array dr inside DirRuleList, copying each element through its own Set or Get.
 */
using System.Collections.Generic;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
  public class FolderRule
  {
    public List<DetailRuleInformation> Rules { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FolderRule()
    {
      this.Rules = new List<DetailRuleInformation>();
    }

    /// <summary>
    /// Copy to this class from DirRuleList
    /// </summary>
    /// <param name="dirRuleList">DirRuleList</param>
    public void Set(DirRuleList dirRuleList)
    {
      try
      {
        // Appends after any rules already held, so calling Set twice on one instance keeps both
        // sets of rules.
        for (int i = 0; i < dirRuleList.dr.Length; i++)
        {
          DetailRuleInformation detailRuleInformation = new DetailRuleInformation();
          detailRuleInformation.Set(dirRuleList.dr[i]);
          this.Rules.Add(detailRuleInformation);
        }
      }
      catch
      {

        throw;
      }
    }

    /// <summary>
    /// Copy to DirRuleList from this class
    /// </summary>
    /// <returns>DirRuleList</returns>
    public DirRuleList Get()
    {
      try
      {
        DirRuleList drl = new DirRuleList();

        if (this.Rules != null)
        {
          int count = this.Rules.Count;
          // Rules beyond the length of drl.dr are dropped; for example, 12 rules with a 10-slot
          // array give 10 entries.
          if (count > drl.dr.Length)
          {
            count = drl.dr.Length;
          }
          for (int i = 0; i < count; i++)
          {
            drl.dr[i] = this.Rules[i].Get();
          }
        }

        return drl;
      }
      catch
      {

        throw;
      }
    }
  }
}
