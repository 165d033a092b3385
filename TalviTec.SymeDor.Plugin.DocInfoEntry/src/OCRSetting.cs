namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
  public class OCRSetting
  {
    /// <summary>
    /// Flag: noise reduce
    /// </summary>
    public bool BIsNoiseReduce { get; set; }

    /// <summary>
    /// Level of noise reduce (from 1 to 3)
    /// </summary>
    public int NoiseReduction { get; set; }

    /// <summary>
    /// Priority (time, accuracy)
    /// </summary>
    public int Priority { get; set; }

    /// <summary>
    /// OCRDetailSetting
    /// </summary>
    public OCRDetailSetting OCRDetailSetting { get; set; }
    

    public OCRSetting()
    {
      BIsNoiseReduce = false;
      // Zero lies outside the documented 1 to 3 range; it pairs with BIsNoiseReduce being false.
      NoiseReduction = 0;
      Priority = 0;
      this.OCRDetailSetting = new OCRDetailSetting();
    }

    public OCRSetting(OCRSetting setting)
    {
      BIsNoiseReduce = setting.BIsNoiseReduce;
      NoiseReduction = setting.NoiseReduction;
      Priority = setting.Priority;
      // The detail setting object is shared, not copied, so edits through either instance affect
      // both.
      this.OCRDetailSetting = setting.OCRDetailSetting;
    }
  }
}
