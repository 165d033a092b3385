/*
 * Loads a native license library when constructed, binds five of its exports to delegates, and
 * answers license questions for one fixed feature name and version. Each query opens a session
 * with the library on the configuration file path, reads either the license mode or the full
 * license list, and closes the session through the finalize export. If the library does not report
 * one of the two authorized modes, CurrentMode replaces the mode with a trial check. That check
 * reads a start time and a check value from the registry and compares the days elapsed against a
 * 60-day span. Dispose or the finalizer releases the library handle.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Common
{
    /// <summary>アプリケーションライセンス</summary>
    internal class AppLicense : IDisposable
    {
        /// <summary>Unix Epoch。(1970年1月1日 00:00:00)</summary>
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>ライブラリのハンドル。</summary>
        private IntPtr handleDll;

        /// <summary>ライブラリのパス。</summary>
        private string pathToDll;

        /// <summary>ライセンス情報ファイルのパス。</summary>
        private string pathToConfig;

        /// <summary>製品/識別子名。</summary>
        private const string FeatureName = "DW2G";

        /// <summary>バージョン。</summary>
        private const string FeatureVersion = "2.0";

        /// <summary>期限切れになる日数。</summary>
        private const int TrialExpiredSpan = 60;

        /// <summary>ライセンス数の最大値。</summary>
        private const int maxLicenseCount = 100;

        /// <summary>現在のライセンスモード。</summary>
        private LicenseMode currentMode;

        /// <summary>ライセンス情報取得(GRAInitialize)。</summary>
        private GRAInitialize graInitialize;

        /// <summary>ライセンスモード取得(GRAGetLicenseMode)</summary>
        private GRAGetLicenseMode graGetLicenseMode;

        /// <summary>ライセンス情報取得(GRAFinalize)。</summary>
        private GRAFinalize graFinalize;

        /// <summary>ライセンス情報リスト取得(GRAGetLicenseInfoListAllEx)。</summary>
        private GRAGetLicenseInfoListAllEx graGetLicenseInfoListAllEx;

        /// <summary>ライセンス情報リスト取得(GRAGetLicenseInfoListAllExF)。</summary>
        private GRAGetLicenseInfoListAllExF graGetLicenseInfoListAllExF;

        /// <summary>企業契約、トライアル、レンタル、再使用を判別するために使用する情報を表す構造体。</summary>
        private GRAFeatureSet featureSet;

        /// <summary>ライセンス情報。</summary>
        private graLicenseSetLstEx licenseSetLstEx;

        /// <summary>ライセンス情報。</summary>
        private graLicenseSetLstExF licenseSetLstExF;

        /// <summary>残り日数。</summary>
        private int daysLeft;

        /// <summary>初期化が成功しているかどうか。</summary>
        private bool initialized;

        /// <summary>製品/識別子名、シリアル番号を表す構造体。</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct GRAFeatureSet
        {
            /// <summary>製品/識別子名。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string name;

            /// <summary>バージョン。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string version;
        }

        /// <summary>
        /// These delegates mirror the exports that InitializeDll finds by name. Callers treat a
        /// return of 0 from GRAInitialize and from the list functions as success. The ExF list
        /// function takes a raw pointer because setLicenseSetLstExF marshals that buffer itself.
        /// </summary>
        private delegate int GRAInitialize([MarshalAs(UnmanagedType.LPStr)]string path);
        private delegate LicenseMode GRAGetLicenseMode(ref GRAFeatureSet featureSet);
        private delegate void GRAFinalize();
        private delegate int GRAGetLicenseInfoListAllEx(ref graLicenseSetLstEx licenseSetLstEx);
        private delegate int GRAGetLicenseInfoListAllExF(IntPtr licenseSetLstExF);

        /// <summary>ライセンスモード。</summary>
        public enum LicenseMode
        {
            /// <summary>試用期間中。</summary>
            InTrial = 0,

            /// <summary>期限切れ。</summary>
            Expired = 1,

            /// <summary>未認証。</summary>
            Unauthorized = 2,

            /// <summary>未認証で実行不可。</summary>
            UnauthorizedAndStopped = 3,

            /// <summary>認証済みで実行不可。</summary>
            AuthorizedAndStopped = 4,

            /// <summary>認証済み。</summary>
            Authorized = 5,

            /// <summary>混合。</summary>
            Mixed = 6,

            /// <summary>FeatureNotFound。</summary>
            FeatureNotFound = 30,

            /// <summary>改ざん検出。</summary>
            TimeTamperingDetection = 31,

            /// <summary>初期化に失敗した。</summary>
            InitailizationFailed = 50,

            /// <summary>引数が不正。</summary>
            InvalidParameter = 51,

            /// <summary>予期しない状態。</summary>
            Unexpected = 99
        }

        /// <summary> 期限切れ理由</summary>
        public enum ReasonForStopFunctions
        {
            /// <summary> 取得不可 </summary>
            NotAvailable = -1,

            /// <summary> 機能停止なし </summary>
            NotStopFunctions = 0,

            /// <summary> ライセンス失効 </summary>
            ReasonForStopFunctionsRevoked = 1,

            /// <summary> LockCode不正 </summary>
            ReasonForStopFunctionsLockCodeInvalid = 2,

            /// <summary> ライセンス満了 </summary>
            ReasonForStopFunctionsExpired = 3,

            /// <summary> ライセンス再確認未実施 </summary>
            ReasonForStopFunctionsConfirmationExpired = 4
        }

        /// <summary>製品コード、シリアル番号、ライセンスモードを表す構造体。</summary>
        private struct graLicenseSetEx
        {
            /// <summary>製品/識別子名、シリアル番号を表す構造体。</summary>
            public GRAFeatureSet FeatureInfo;

            /// <summary>シリアル番号。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string SerialNo;

            /// <summary>ライセンスモード。</summary>
            public int LicenseMode;
        }

        /// <summary>製品コード、シリアル情報、バージョン情報、ベンダー情報、ソフトウエアリミット、ライセンス誕生日、ライセンス残り日
        /// 数（指定暦日単位）、ライセンス再確認情報、ライセンスキーファイルパスを表す構造体。</summary>
        private struct graLicenseSetExF
        {
            /// <summary>ライセンスキーファイルパス。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string LicenseKeyPath;

            /// <summary>製品コード。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
            public string SerialNo;

            /// <summary>ライセンスモード。</summary>
            public int Licensemode;

            /// <summary>製品/識別子名、シリアル情報、バージョン情報、ベンダー情報を表す構造体。</summary>
            public GRASerialInfo SerialInfo;

            /// <summary>製品識別子と製品バージョン。</summary>
            public GRAFeatureSet FeatureInfo;

            /// <summary>ベンダー情報。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 396)]
            public string VendorInfo;

            /// <summary>ソフトウェアリミット。</summary>
            public int Softlimit;

            /// <summary>ライセンス誕生日。</summary>
            public int Birthday;

            /// <summary>ライセンス満了日。</summary>
            public int Deathday;

            /// <summary>ライセンス残り日数（指定暦日単位）。</summary>
            public int TrialCalendarPeriodLeft;

            /// <summary>期限切れ理由。</summary>
            public ReasonForStopFunctions ReasonForStopFunctions;

            /// <summary>ライセンス直近再確認日。</summary>
            public int LastConfirmationDate;

            /// <summary>再確認可能期限。</summary>
            public int ConfirmationExpirationDate;
        }

        /// <summary>製品コード、シリアル番号、ライセンスモードを表す構造体。</summary>
        private struct GRASerialInfo
        {
            /// <summary>製品/識別子名。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string Name;

            /// <summary>バージョン。</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string Version;

            /// <summary>0：ぺーパーライセンス、1：インターネットライセンス、2：ライセンスサーバー、-1：不明。</summary>
            public int Type;

            /// <summary>発行元。</summary>
            public int Publisher;

            /// <summary>0：パソコン、1：サーバー、2：クライアント。</summary>
            public int Optionparam;

            /// <summary>0：日本語、1：英語、2：共通、-1：不明 </summary>
            public int Language;

            /// <summary>0：永久、1：Month、2：Day、3：Time、4：指定暦日 </summary>
            public int Period;

            /// <summary>ライセンスの領域に設定する。</summary>
            public int Serialid;
        }

        /// <summary>ライセンス情報リストを表す構造体。</summary>
        private struct graLicenseSetLstEx
        {
            /// <summary>ライセンス情報数。</summary>
            public int Count;

            /// <summary>製品コード、シリアル番号、ライセンスモード。</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = maxLicenseCount)]
            public graLicenseSetEx[] LicenseEx;
        }

        /// <summary>ライセンス情報リストを表す構造体。</summary>
        private struct graLicenseSetLstExF
        {
            /// <summary>構造体のサイズ。</summary>
            public int Size;

            /// <summary>ライセンス情報数。</summary>
            public int Count;

            /// <summary>製品コード、シリアル番号、ライセンスモード。</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = maxLicenseCount)]
            public graLicenseSetExF[] LicenseExF;
        }

        /// <summary>現在のライセンスモード取得。</summary>
        public LicenseMode CurrentMode
        {
            // Each read queries the library again instead of using a cached result. If the library
            // is not loaded, or the session cannot be opened, currentMode keeps whatever it last
            // held. Its initial default is 0, which is InTrial.
            get
            {
                if (this.initialized)
                {
                    if (this.graInitialize(this.pathToConfig) == 0)
                    {
                        this.currentMode = this.graGetLicenseMode(ref this.featureSet);
                        // Closes the session opened just above. It runs only when GRAInitialize
                        // returned 0.
                        this.graFinalize();
                    }
                }

                // Any other mode, such as FeatureNotFound or Unauthorized, is replaced by the
                // registry-based result. In that case the caller sees InTrial, Expired,
                // TimeTamperingDetection or Unexpected, and DaysLeft is refreshed.
                if (this.currentMode != LicenseMode.Authorized && this.currentMode != LicenseMode.AuthorizedAndStopped)
                {
                    this.CheckExpired();
                }

                return this.currentMode;
            }
        }

        /// <summary>製品コード取得。</summary>
        /// <returns>製品コード。</returns>
        public string GetSerialNo()
        {
            // Falls back to an empty string when the library is not loaded, the session fails, the
            // list read fails, no entry matches this feature, or anything throws.
            string serialNo = string.Empty;

            try
            {
                if (this.initialized)
                {
                    if (this.graInitialize(this.pathToConfig) == 0)
                    {
                        // setLicenseSetLstExF calls graFinalize itself, so it closes the session
                        // opened one line above whatever its result is.
                        if (this.setLicenseSetLstExF() == 0)
                        {
                            // An entry counts only if both its feature name and its version equal
                            // those in featureSet.
                            int findLicenseExFArrayNo = this.findLicenseExFArrayNo();
                            if (findLicenseExFArrayNo >= 0)
                            {
                                serialNo = this.licenseSetLstExF.LicenseExF[findLicenseExFArrayNo].SerialNo;
                            }
                        }
                    }
                }

                return serialNo;
            }
            catch
            {
                return serialNo;
            }
        }

        /// <summary>期限切れ理由取得。</summary>
        /// <returns>期限切れ理由。</returns>
        public ReasonForStopFunctions GetReasonForStopFunctions()
        {
            // NotAvailable is returned for every failure path, which keeps it apart from
            // NotStopFunctions, the library's own "no stop" value.
            ReasonForStopFunctions reasonForStopFunctions = ReasonForStopFunctions.NotAvailable;

            try
            {
                if (this.initialized)
                {
                    if (this.graInitialize(this.pathToConfig) == 0)
                    {
                        if (this.setLicenseSetLstExF() == 0)
                        {
                            int findLicenseExFArrayNo = this.findLicenseExFArrayNo();
                            if (findLicenseExFArrayNo >= 0)
                            {
                                reasonForStopFunctions = this.licenseSetLstExF.LicenseExF[findLicenseExFArrayNo].ReasonForStopFunctions;
                            }
                        }
                    }
                }

                return reasonForStopFunctions;
            }
            catch
            {
                return reasonForStopFunctions;
            }
        }

        /// <summary>再確認可能期限取得。</summary>
        /// <returns>再確認可能期限(yyyymmdd)。</returns>
        public int GetConfirmationExpirationDate()
        {
            // -1 marks "not available". Otherwise the library's integer is passed through
            // unchanged.
            int confirmationExpirationDate = -1;

            try
            {
                if (this.initialized)
                {
                    if (this.graInitialize(this.pathToConfig) == 0)
                    {
                        if (this.setLicenseSetLstExF() == 0)
                        {
                            int findLicenseExFArrayNo = this.findLicenseExFArrayNo();
                            if (findLicenseExFArrayNo >= 0)
                            {
                                confirmationExpirationDate = this.licenseSetLstExF.LicenseExF[findLicenseExFArrayNo].ConfirmationExpirationDate;
                            }
                        }
                    }
                }

                return confirmationExpirationDate;
            }
            catch (Exception)
            {
                return confirmationExpirationDate;
            }
        }

        /// <summary>ライセンス情報を取得する。</summary>
        /// <returns>0：正常終了、0以外：異常終了。</returns>
        private int setLicenseSetLstExF()
        {
            // The caller must already have opened a session with graInitialize. This method ends
            // that session. The unmanaged buffer is sized for the full struct, which holds
            // maxLicenseCount entries no matter how many the library fills in.
            int returnCode = -1;
            IntPtr intPtr = new IntPtr();
            intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(this.licenseSetLstExF));
            try
            {
                // Tells the library the byte size of the layout it is writing into.
                this.licenseSetLstExF.Size = Marshal.SizeOf(typeof(graLicenseSetLstExF));
                Marshal.StructureToPtr(this.licenseSetLstExF, intPtr, true);
                returnCode = this.graGetLicenseInfoListAllExF(intPtr);
                // Ends the session before the result is inspected, so it runs on both success and
                // failure.
                this.graFinalize();
                if (returnCode == 0)
                {
                    // The struct is copied back only on success. After a failure, licenseSetLstExF
                    // keeps its earlier contents: the last good read, or the empty entries the
                    // constructor set up.
                    this.licenseSetLstExF = (graLicenseSetLstExF)Marshal.PtrToStructure(intPtr, typeof(graLicenseSetLstExF));
                }
            }
            finally
            {
                // Freed in finally, so the buffer is released even when the native call or a
                // marshal step throws.
                Marshal.FreeHGlobal(intPtr);
            }

            return returnCode;
        }

        /// <summary>ライセンス情報配列の番号取得。</summary>
        /// <returns>ライセンス情報配列の番号。</returns>
        private int findLicenseExFArrayNo()
        {
            // A linear search that returns the first index below Count whose name and version
            // match featureSet. An exception, such as Count being larger than the 100-entry array,
            // is caught and turned into -1. For example, Count 0 gives -1 with no comparisons.
            try
            {
                for (int i = 0; i < this.licenseSetLstExF.Count; i++)
                {
                    if (string.Equals(this.featureSet.name, this.licenseSetLstExF.LicenseExF[i].FeatureInfo.name)
                        && string.Equals(
                            this.featureSet.version, this.licenseSetLstExF.LicenseExF[i].FeatureInfo.version))
                    {
                        return i;
                    }
                }
            }
            catch
            {
                return -1;
            }

            return -1;
        }

        /// <summary>利用開始日時取得。</summary>
        public DateTime? UseStartDateTime
        {
            // Reads the registry on every access. It returns null when the key is missing or the
            // stored values fail IsValid. It does not update DaysLeft.
            get { return this.GetUseStartDateTime(); }
        }

        /// <summary>残り日数取得。</summary>
        public int DaysLeft
        {
            // Only CheckExpired sets this, so it stays 0 until CurrentMode has been read while not
            // authorized.
            get { return this.daysLeft; }
        }

        /// <summary>コンストラクタ。</summary>
        public AppLicense()
        {
            // Runs first. If the library cannot be loaded, the delegates stay null and initialized
            // stays false, and every query checks that flag before calling them.
            this.InitializeDll();

            // This pair is the search key for findLicenseExFArrayNo and is passed by ref to
            // GRAGetLicenseMode. The name field's SizeConst of 5 leaves room for four characters
            // plus the terminator.
            this.featureSet = new GRAFeatureSet();
            this.featureSet.name = AppLicense.FeatureName;
            this.featureSet.version = AppLicense.FeatureVersion;

            // The arrays are allocated at the full length that the ByValArray SizeConst declares
            // for the marshaled layout.
            this.licenseSetLstEx = new graLicenseSetLstEx();
            this.licenseSetLstEx.LicenseEx = new graLicenseSetEx[AppLicense.maxLicenseCount];

            this.licenseSetLstExF = new graLicenseSetLstExF();
            this.licenseSetLstExF.LicenseExF = new graLicenseSetExF[AppLicense.maxLicenseCount];

            // Every string field in each entry starts as an empty string, so each entry has
            // defined text before the first read.
            for (int i = 0; i < AppLicense.maxLicenseCount; i++)
            {
                this.licenseSetLstEx.LicenseEx[i].SerialNo = string.Empty;
                this.licenseSetLstEx.LicenseEx[i].FeatureInfo.name = string.Empty;

                this.licenseSetLstExF.LicenseExF[i].LicenseKeyPath = string.Empty;
                this.licenseSetLstExF.LicenseExF[i].SerialNo = string.Empty;
                this.licenseSetLstExF.LicenseExF[i].SerialInfo.Name = string.Empty;
                this.licenseSetLstExF.LicenseExF[i].SerialInfo.Version = string.Empty;
                this.licenseSetLstExF.LicenseExF[i].FeatureInfo.name = string.Empty;
                this.licenseSetLstExF.LicenseExF[i].FeatureInfo.version = string.Empty;
                this.licenseSetLstExF.LicenseExF[i].VendorInfo = string.Empty;
            }
        }

        /// <summary>デストラクタ。</summary>
        ~AppLicense()
        {
            // The finalizer also frees the library handle. Nothing else is released here.
            this.Dispose(false);
        }

        /// <summary>破棄。</summary>
        /// <param name="disposing">True:管理対象と非管理対象のリソースを解放します。False:管理対象リソースのみを解放します。</param>
        protected virtual void Dispose(bool disposing)
        {
            // FinalizeDll runs whatever the value of disposing is. It is the only cleanup this
            // class does.
            this.FinalizeDll();
        }

        /// <summary>dllの初期化。</summary>
        private void InitializeDll()
        {
            // initialized becomes true only when LoadLibrary returns a handle.
            this.initialized = false;
            this.GetDllAndConfig();
            this.handleDll = NativeMethods.LoadLibrary(this.pathToDll);

            if (this.handleDll != IntPtr.Zero)
            {
                // Exports are found by their ANSI names on the loaded module.
                IntPtr ptrGRAInitialize = NativeMethods.GetProcAddress(this.handleDll, "GRAInitialize");
                IntPtr ptrGRAGetLicenseMode = NativeMethods.GetProcAddress(this.handleDll, "GRAGetLicenseMode");
                IntPtr ptrGRAFinalize = NativeMethods.GetProcAddress(this.handleDll, "GRAFinalize");
                IntPtr ptrGRAGetLicenseInfoListAllEx = NativeMethods.GetProcAddress(this.handleDll, "GRAGetLicenseInfoListAllEx");
                IntPtr ptrGRAGetLicenseInfoListAllExF = NativeMethods.GetProcAddress(this.handleDll, "GRAGetLicenseInfoListAllExF");

                this.graInitialize = (GRAInitialize)Marshal.GetDelegateForFunctionPointer(ptrGRAInitialize, typeof(GRAInitialize));
                this.graGetLicenseMode = (GRAGetLicenseMode)Marshal.GetDelegateForFunctionPointer(ptrGRAGetLicenseMode, typeof(GRAGetLicenseMode));
                this.graFinalize = (GRAFinalize)Marshal.GetDelegateForFunctionPointer(ptrGRAFinalize, typeof(GRAFinalize));
                this.graGetLicenseInfoListAllEx = (GRAGetLicenseInfoListAllEx)Marshal.GetDelegateForFunctionPointer(ptrGRAGetLicenseInfoListAllEx, typeof(GRAGetLicenseInfoListAllEx));
                this.graGetLicenseInfoListAllExF = (GRAGetLicenseInfoListAllExF)Marshal.GetDelegateForFunctionPointer(ptrGRAGetLicenseInfoListAllExF, typeof(GRAGetLicenseInfoListAllExF));

                this.initialized = true;
            }
        }

        /// <summary>ライブラリの後処理</summary>
        private void FinalizeDll()
        {
            // Zeroing the handle after freeing it makes a second call, from Dispose and then the
            // finalizer, do nothing.
            if (this.handleDll != IntPtr.Zero)
            {
                NativeMethods.FreeLibrary(this.handleDll);
                this.handleDll = IntPtr.Zero;
            }
        }

        /// <summary>ライブラリとコンフィグのパス取得。</summary>
        private void GetDllAndConfig()
        {
            // If there is no activator path, both paths stay null.
            string activatorPath = Utility.GetActivatorPath();
            if (activatorPath == null)
            {
                return;
            }

            // The library file is chosen to match the bitness of the process, because a process
            // can only load a DLL of its own bitness. One configuration file serves both.
            if (Utility.Is64BitProcess)
            {
                this.pathToDll = System.IO.Path.Combine(activatorPath, "grfxlm64.dll");
            }
            else
            {
                this.pathToDll = System.IO.Path.Combine(activatorPath, "grfxlm.dll");
            }

            this.pathToConfig = System.IO.Path.Combine(activatorPath, "grfxlm.sys");
        }

        /// <summary>期限切れかどうか確認する。</summary>
        private void CheckExpired()
        {
            // daysLeft is 60 minus the whole days elapsed since the start time. Example: 10 days
            // and 5 hours elapsed gives TimeSpan.Days 10, so daysLeft is 50 and the mode is
            // InTrial. Exactly 60 days gives 0, still InTrial. 61 days gives -1, which is Expired.
            // A value above 60 needs a start time at least one full day in the future.
            DateTime? useStartDateTime = this.GetUseStartDateTime();
            if (useStartDateTime != null)
            {
                this.daysLeft = AppLicense.TrialExpiredSpan - (DateTime.Now - (DateTime)useStartDateTime).Days;
                if (this.daysLeft < 0)
                {
                    this.currentMode = LicenseMode.Expired;
                }
                else if (this.daysLeft > AppLicense.TrialExpiredSpan)
                {
                    this.currentMode = LicenseMode.TimeTamperingDetection;
                }
                else
                {
                    this.currentMode = LicenseMode.InTrial;
                }
            }
            else
            {
                // With no valid start time the mode becomes Unexpected. This also overwrites the
                // TimeTamperingDetection that IsValid may have just set.
                this.currentMode = LicenseMode.Unexpected;
            }
        }

        /// <summary>利用開始日時取得。</summary>
        /// <returns>利用開始日時。</returns>
        private DateTime? GetUseStartDateTime()
        {
            DateTime? useStartDateTime = null;
            // Opens the product subkey under HKLM read-only. A missing key leaves the result null.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConstData.ProductKey))
            {
                if (key != null)
                {
                    object t0 = key.GetValue("T200");
                    object t1 = key.GetValue("T201");
                    if (this.IsValid(t0, t1))
                    {
                        // IsValid has already unboxed t0 as an int without throwing, so this cast
                        // succeeds.
                        useStartDateTime = this.FromUnixTime((int)t0);
                    }
                }
            }

            return useStartDateTime;
        }

        /// <summary>下位2Byteをビット反転し、上位2Byteと掛けた値を返します。</summary>
        /// <param name="value">int型の数値。</param>
        /// <returns>下位2Byteをビット反転し、上位2Byteと掛けた値。</returns>
        private int ValidCode(int value)
        {
            // Per its summary, this multiplies the upper 16 bits by the bitwise complement of the
            // lower 16 bits. The result must equal the second registry value for the start time to
            // be accepted.
            return Utility.HiWord(value) * (~Utility.LoWord(value));
        }

        /// <summary>日付が正しいかどうか。</summary>
        /// <param name="t0">日付(unixtime)。</param>
        /// <param name="t1">日付(unixtimeのハッシュ)。</param>
        /// <returns>True:日付が正しい。False:日付が正しくない。</returns>
        private bool IsValid(object t0, object t1)
        {
            // Null or non-int registry values make the unboxing throw, and so does a start time
            // that is not in the past. All of these are caught: they set TimeTamperingDetection
            // and return false. A value that merely does not match the check returns false and
            // leaves the mode unchanged.
            try
            {
                int unixDate = (int)t0;
                int hash = (int)t1;
                // A start time equal to or later than now is treated as invalid.
                if (this.FromUnixTime(unixDate) >= DateTime.Now)
                {
                    throw new Exception();
                }

                return this.ValidCode(unixDate) == hash;
            }
            catch
            {
                this.currentMode = LicenseMode.TimeTamperingDetection;
                return false;
            }
        }

        /// <summary>数値からDateTimeに変換。</summary>
        /// <param name="unixTime">日付。</param>
        /// <returns>変換後のDateTime。</returns>
        private DateTime FromUnixTime(long unixTime)
        {
            // Counts seconds from the UTC epoch and converts the result to local time, so
            // comparisons with DateTime.Now line up. For example, 86400 gives the epoch plus one
            // day, shown in local time.
            DateTime dt = UnixEpoch;
            dt = dt.AddSeconds(unixTime);
            return dt.ToLocalTime();
        }

        /// <summary>DateTimeから数値に変換。</summary>
        /// <param name="dateTime">日付。</param>
        /// <returns>変換後の数値。</returns>
        private int FromDateTime(DateTime dateTime)
        {
            // The inverse of FromUnixTime. The int cast drops any fractional seconds.
            return (int)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>破棄。</summary>
        public void Dispose()
        {
            // Frees the library now and skips the finalizer, which would only repeat the same
            // release.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>ネイティブメソッドを集めたクラス。</summary>
        private class NativeMethods
        {
            /// <summary>モジュールのハンドルを取得する。</summary>
            /// <param name="lpFileName">モジュールファイル名。</param>
            /// <returns>
            /// 戻り値:NULL=失敗。失敗の場合は、GetLastError()でエラーの内容を確認する。
            /// 戻り値:NULL以外 = モジュールハンドル
            /// </returns>
            [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern IntPtr LoadLibrary(string lpFileName);

            /// <summary>ロードしたダイナミックリンクライブラリの開放。</summary>
            /// <param name="hModule">モジュールハンドル。 LoadLibrary(ExW)、GetModuleHandle(ExW)の戻り値。</param>
            /// <returns>戻り値:0以外=成功、0=失敗 失敗の場合は、GetLastError()でエラーの内容を確認する。</returns>
            [DllImport("kernel32", SetLastError = true)]
            internal static extern bool FreeLibrary(IntPtr hModule);

            /// <summary>指定のダイナミックリンクライブラリとその関数の関連を取得。</summary>
            /// <param name="hModule">モジュールハンドル LoadLibrary(ExW)、GetModuleHandle(ExW)の戻り値。</param>
            /// <param name="lpProcName">プロシージャ名、またはエクスポートした関数の番号。</param>
            /// <returns>戻り値:NULL=失敗。失敗の場合は、GetLastError()でエラーの内容を確認する。
            /// 戻り値:NULL以外 = プロシージャアドレス。</returns>
            [DllImport("kernel32", BestFitMapping = false, ThrowOnUnmappableChar = true, SetLastError = true, CharSet = CharSet.Ansi)]
            internal static extern IntPtr GetProcAddress(
                IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string lpProcName);
        }
    }
}
