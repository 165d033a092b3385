namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{   
  /// <summary>
  /// Scanned image properties; Color holds one of the COLOR_ constants.
  /// </summary>
  public class ImageInfo
  {
    /// <summary>
    /// 色深度情報未知
    /// </summary>
    public const int COLOR_UNKNOWN = -1;

    /// <summary>
    /// モノクロ。2値／8階調グレーなど
    /// </summary>
    public const int COLOR_MONO = 0;

    /// <summary>
    /// カラー
    /// </summary>
    public const int COLOR_COLOR = 1;

    /// <summary>
    /// 画像の横方向解像度
    /// </summary>
    public int HorizontalResolution { get; set; }

    /// <summary>
    /// 画像の縦方向解像度
    /// </summary>
    public int VerticalResolution { get; set; }

    /// <summary>
    /// 色の深さ
    /// </summary>
    public int Depth { get; set; }

    /// <summary>
    /// 画像の横ピクセル数
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    /// 画像の縦ピクセル数
    /// </summary>
    public int Height { get; set; }

    /// <summary>
    /// 色
    /// </summary>
    public int Color { get; set; }

    public ImageInfo()
    {
      HorizontalResolution = 0;
      VerticalResolution = 0;
      Depth = 0;
      Width = 0;
      Height = 0;
      // An empty image defaults to monochrome, not COLOR_UNKNOWN, so callers cannot tell unset
      // from mono by Color alone.
      Color = ImageInfo.COLOR_MONO;
    }

    /// <summary>
    /// Values are stored as given with no range check; color may be any int, not only the COLOR_
    /// constants.
    /// </summary>
    public ImageInfo(int horReso, int verReso, int depth, int width, int height, int color)
    {
      HorizontalResolution = horReso;
      VerticalResolution = verReso;
      Depth = depth;
      Width = width;
      Height = height;
      Color = color;
    }   
  }
}
