namespace Tests
{
    using TalviTec.SymeDor.Plugin.DocInfoSearch;
    using Xunit;

    /// <summary>
    /// Rules of DocInfoSearch's condition input.
    /// </summary>
    public class DocInfoSearchTests
    {
        /// <summary>
        /// A text condition with a control character is refused; a number must fit in an int.
        /// </summary>
        [Fact]
        public void TextAndNumberConditionsAreChecked()
        {
            var check = new CheckTextValue();
            Assert.True(check.CheckAttributeTextValue("請求書 A-1"));
            Assert.False(check.CheckAttributeTextValue("a\tb"));
            Assert.False(check.CheckAttributeTextValue(null));
            Assert.True(check.TextBoxNumberValueValidating(""));
            Assert.True(check.TextBoxNumberValueValidating("2147483647"));
            Assert.False(check.TextBoxNumberValueValidating("2147483648"));
        }
    }
}
