namespace Tests
{
    using System;
    using System.Reflection;
    using System.Threading;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry;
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

    /// <summary>
    /// AuthMgr's message loop. It shares the sign-in collection, whose tests hold AuthMgr objects
    /// too, so that none is made or collected while the loop counts its own.
    /// </summary>
    [Collection("SignIn")]
    public class AuthMgrMessageLoopTests
    {
        /// <summary>
        /// AuthMgr's Main registers its class factory and pumps messages until its last object is
        /// collected: that object's unlock posts WM_QUIT to the main thread and Main returns.
        /// </summary>
        [Fact]
        public void MainEndsOnWmQuitOnceItsLastObjectIsCollected()
        {
            Assembly authMgr = typeof(ReferenceCountedObject).Assembly;
            Exception failure = null;
            var main = new Thread(() =>
            {
                try
                {
                    authMgr.EntryPoint.Invoke(null, new object[] { new string[0] });
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            }) { IsBackground = true };
            main.Start();

            // The timer that collects released objects is the last thing set before the loop.
            Type serverType = authMgr.GetType("DravoNor.FB.SymeDor.Plugin.DocInfoEntry.AuthMgrExeCOMServer");
            object server = serverType.GetProperty("Instance").GetValue(null);
            FieldInfo timer = serverType.GetField("_gcTimer", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True(SpinWait.SpinUntil(() => timer.GetValue(server) != null || !main.IsAlive, 10000));
            Assert.True(main.IsAlive);

            // A client's object, made and dropped on a thread of its own, so no stack keeps it.
            var client = new Thread(() => new ReferenceCountedObject());
            client.Start();
            client.Join();

            Assert.True(main.Join(15000), "the message loop did not end");
            Assert.Null(failure);
        }
    }
}
