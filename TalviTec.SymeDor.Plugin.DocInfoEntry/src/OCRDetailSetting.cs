/*
 * Holds OCR detail options as integers with fixed defaults, and picks the default language code
 * from the current thread culture when an instance is built.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
  public class OCRDetailSetting
  {
    public int AutoDeskew { get; set; }
    public int Column { get; set; }
    public int EngineLevel { get; set; }
    public int Form { get; set; }
    public int HalfSizeChar { get; set; }
    public int InsertSpaceCharacter { get; set; }
    public int Language { get; set; }
    
    private int SetDefaultLanguage()
    {
      int langID = 0;
      // Maps the culture's Windows LCID to the language code used here; Traditional (0x0404) and
      // Simplified (0x0804) Chinese both map to 26, and any unlisted culture falls back to
      // English, 2.
      switch (System.Threading.Thread.CurrentThread.CurrentCulture.LCID)
      {
        case 0x0411:
          langID = 66; // (Japanese		        0x0042)
          break;
        case 0x0409:
          langID = 2; // (English		  0x0002)
          break;
        case 0x0404:
        case 0x0804:
          langID = 26; // (Chinese_ZH	0x001a)
          break;
        case 0x041E:
          langID = 34; // (Thai	  0x0022)
          break;
        case 0x0412:
          langID = 130; // (Korean		0x0082)  
          break;
        case 0x042A:
          langID = 258; // (Vietnamese	0x0102)
          break;
        default:
          langID = 2; // (English		  0x0002)
          break;
      }
      return langID;
    }

    public OCRDetailSetting()
    {
      AutoDeskew = 1;
      Column = 0;
      EngineLevel = 3;
      Form = 0;
      HalfSizeChar = 1;
      InsertSpaceCharacter = 0;
      // The culture is read only at construction time, so a later culture change does not update
      // Language.
      Language = SetDefaultLanguage();
    }

  }
}
