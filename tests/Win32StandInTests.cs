namespace Tests
{
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
    using Xunit;

    /// <summary>
    /// The Win32 calls of the programs, answered under Mono by the stand-in in stubs/Win32.
    /// </summary>
    public class Win32StandInTests
    {
        /// <summary>
        /// Full-width letters, digits, signs and the ideographic space become ASCII; katakana and
        /// its punctuation become half-width, a voiced kana splitting into base and mark; hiragana,
        /// kanji, half-width text and kana without a half-width form stay as they are.
        /// </summary>
        [Fact]
        public void HalfWidthConversionFollowsTheWidthRules()
        {
            Assert.Equal("ABC xyz 0129 !#%&(+-/", TextConverter.Zenkaku2Hankaku("ＡＢＣ　ｘｙｚ　０１２９　！＃％＆（＋－／"));
            Assert.Equal("ﾊﾟｿｺﾝ ｶﾞｲﾄﾞ ｳﾞｧｲｵﾘﾝ", TextConverter.Zenkaku2Hankaku("パソコン　ガイド　ヴァイオリン"));
            Assert.Equal("｢ｷｬｯﾁｰ｣､ｱ･ｲ｡", TextConverter.Zenkaku2Hankaku("「キャッチー」、ア・イ。"));
            Assert.Equal("ひらがな漢字 abc ﾃｽﾄ ヶヵヮ", TextConverter.Zenkaku2Hankaku("ひらがな漢字 abc ﾃｽﾄ ヶヵヮ"));
        }
    }
}
