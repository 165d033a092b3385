using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
  public class LevelAttributeInfo
  {
    /// <summary>
    /// Cannot reduce noise
    /// </summary>
    public const int REDUCENOISE_NONE = 0;

    /// <summary>
    /// Standard denoise
    /// </summary>
    public const int REDUCENOISE_NORMAL = 1;

    /// <summary>
    /// Weak denoise
    /// </summary>
    public const int REDUCENOISE_WEAK = 2;

    /// <summary>
    /// Strong denoise
    /// </summary>
    public const int REDUCENOISE_STRONG = 3;

    /// <summary>
    /// List noise level
    /// </summary>
    public static string[] strAttributeType = {Resources.NOISEPARA_1, Resources.NOISEPARA_2, Resources.NOISEPARA_3};
  }

  public class EngineLevelAttributeInfo
  {
    /// <summary>
    /// Recognition mode Accuracy
    /// </summary>
    public const int OCR_ENGINE_LEVEL_ACCURACY = 3;

    /// <summary>
    /// Recognition mode Speed
    /// </summary>
    public const int OCR_ENGINE_LEVEL_SPEED = 1;

    /// <summary>
    /// Recognition mode Standard
    /// </summary>
    public const int OCR_ENGINE_LEVEL_STANDARD = 2;


    /// <summary>
    ///  List Recognition mode 
    /// </summary>
    public static string[] strAttributeType = {Resources.OCR_RECOG_MODE_SPEED, Resources.OCR_RECOG_MODE_STANDARD, Resources.OCR_RECOG_MODE_ACCURACY};
  }
}
