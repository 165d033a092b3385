/*
 * Keeps one shared record of the user's refresh token and keep-login choice, and moves it between
 * memory, the authorization object's token store and an XML file under the user's application
 * data. Callers set the authorization object and then call initialize, which creates an empty
 * token holder if none exists and loads the stored token through load. save writes the current
 * state to the file, and SaveRegistry writes the token back to the token store. Both keep the
 * token only while KeepLogin is true, and KeepLogin changes are announced through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Authorize;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.User;
using DravoNor.FB.Spf.OAuth2;
using DebugS = System.Diagnostics.Debug;
using EnvS = System.Environment;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration
{
    class UserConfigHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// Eager static initialization gives every caller of Instance this same object.
        /// </summary>
        static readonly UserConfigHandler _handler = new UserConfigHandler();
        public static UserConfigHandler Instance
        {
            get 
            {
                return _handler; 
            }
        }

        public TokenHolder TokenInfo { get; set; }

        public SPFUserInfo UserInfo { get; set; }

        /// <summary>
        /// Must be set before load runs, because load calls it without a null check; initialize
        /// skips loading while it is null.
        /// </summary>
        public Authorization _authorization { get; set; }

        private bool _keepLogin = false;

        public bool KeepLogin 
        {
            get
            {
                return _keepLogin;
            }
            set
            {
                _keepLogin = value;
                // The event is raised on every assignment, even when the value is unchanged.
                this.RaisePropertyChanged("KeepLogin");
            }
        }

        public void initialize()
        {
            // initialize works on Instance rather than this, so calling it on any other object
            // still changes the shared one.
            if (UserConfigHandler.Instance.TokenInfo == null)
            {
                UserConfigHandler.Instance.TokenInfo = new TokenHolder();
            }
            if (UserConfigHandler.Instance._authorization != null)
            {
                UserConfigHandler.Instance.load();
            }
        }

        /// <summary>
        /// Only the flag is cleared and the token stays in TokenInfo, but save then writes an empty
        /// token and SaveRegistry returns early.
        /// </summary>
        public void ClearTokenInfo()
        {
            this.KeepLogin = false;
        }

        private string getConfigFilePath()
        {
            string folderName = "DRAVONOR";
            string filePath = Path.Combine(EnvS.GetFolderPath(EnvS.SpecialFolder.ApplicationData), folderName);
            filePath = Path.Combine(filePath, "SymeDor");
            filePath = Path.Combine(filePath, "AuthMgr");
            // Creating the folder here lets the StreamWriter in save open the file on a first run.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            return Path.Combine(filePath, "authmgrWFAD.config");
        }

        public void load()
        {
            // Starting false means a missing stored token leaves the user not kept logged in.
            KeepLogin = false;

            TokenHolder t = new TokenHolder();
            t.RefreshToken = _authorization.GetRefreshTokenFromRegistry("rt");
            if (t.RefreshToken == null)
            {
                // 取得できなかったら処理を終了
                return;
            }

            KeepLogin = true;
            // If TokenInfo is null, the token that was read is dropped, but KeepLogin is still
            // true.
            if (TokenInfo != null)
            {
                TokenInfo.RefreshToken = t.RefreshToken;
            }

            return;
        }

        public void save()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(getConfigFilePath(), false, Encoding.UTF8))
                {
                    UserConfig config = new UserConfig();
                    // With KeepLogin false an empty string is written, so no earlier token stays
                    // in the file.
                    string reTokentr = string.Empty;
                    if (KeepLogin)
                    {
                        reTokentr = TokenInfo?.RefreshToken;
                    }
                    config.RefreshToken = reTokentr;
                    config.KeepLogin = KeepLogin ? 1 : 0;
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(UserConfig));

                    xmlSerializer.Serialize(sw, config);
                }
            }
            catch
            {
                // エラーが起こっても出力はしない
            }
        }

        public void SaveRegistry(TokenHolder tokens)
        {
            if (KeepLogin == false)
            {
                return;
            }

            // A null TokenInfo passes null to Save.
            string reTokentr = TokenInfo?.RefreshToken;

            try
            {
                _authorization.getTokenStore().Save("rt", reTokentr);
            }
            catch
            {
                // エラーが起こっても出力はしない
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
