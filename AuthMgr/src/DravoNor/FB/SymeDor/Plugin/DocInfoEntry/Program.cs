/*
 * Runs the executable as an out-of-process COM server. Main calls Run, which registers the class
 * factory, pumps Win32 messages on the main thread until WM_QUIT arrives, and then revokes the
 * registration. Each AuthorizationManager raises the singleton's lock count when it is constructed
 * and lowers it in its finalizer. When Unlock brings the count to zero, it posts WM_QUIT to the
 * recorded main thread, which ends the loop. A one-second timer forces garbage collection so that
 * finalizers of released objects get to run and the count can fall.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry
{
    sealed class AuthMgrExeCOMServer
	{
        private static AuthMgrExeCOMServer _instance = new AuthMgrExeCOMServer();
        private object syncRoot = new Object();

        private AuthMgrExeCOMServer() { }

        public static AuthMgrExeCOMServer Instance { get { return _instance; } }
 
        private bool _bRunning = false;
        private uint _nMainThreadID = 0;
        private int _nLockCnt = 0;
        private System.Threading.Timer _gcTimer;
        private uint _cookieAuthorizationManager = 0;

		private static void GarbageCollect(object stateInfo)
		{
			System.GC.Collect();
		}

		private void PreMessageLoop()
        {
			Guid guid = new Guid("3256D168-1A51-4665-B786-B63F85953EAA");

			// The factory is registered suspended and then made available to clients by
			// CoResumeClassObjects; MULTIPLEUSE lets this one factory serve every client
			// connection.
			int hr = COMNative.CoRegisterClassObject(
				ref guid, new AuthMgrObjectClassFactory(),
				CLSCTX.LOCAL_SERVER, (REGCLS.MULTIPLEUSE | REGCLS.SUSPENDED),
				out _cookieAuthorizationManager);
            if (hr != 0)
            {
                throw new ApplicationException( "CoRegisterClassObject failed w/err 0x" + hr.ToString("X") );
            }

			hr = COMNative.CoResumeClassObjects();
            if (hr != 0)
            {
                // The registration made above is undone before the exception is thrown.
                if (_cookieAuthorizationManager != 0)
                {
                    COMNative.CoRevokeClassObject(_cookieAuthorizationManager);
                }

                throw new ApplicationException( "CoResumeClassObjects failed w/err 0x" + hr.ToString("X") );
            }

            // Recorded so that Unlock, which can run on the finalizer thread, can post WM_QUIT to
            // this thread.
            _nMainThreadID = NativeMethod.GetCurrentThreadId();

            _nLockCnt = 0;

            // First collection after one second, then every second.
            _gcTimer = new System.Threading.Timer(GarbageCollect, null, 1000, 1000);
        }

        private void RunMessageLoop()
        {
            // GetMessage returns false when it retrieves WM_QUIT, which ends the loop.
            MSG msg;
            /*
             * PostThreadMessageをここに送ってくるため
             * 以下のオーバーロードメソッド使用時にはここは処理されない
             * Application.Run(Form)
             * Application.Run(ApplicationContext)
             * Application.Run()
             * 下記のオーバーロードメソッドを使用することで
             * 上記の制限を回避
             */
       
        	while( NativeMethod.GetMessage(out msg, IntPtr.Zero, 0, 0) )
			{
				NativeMethod.TranslateMessage(ref msg);
				NativeMethod.DispatchMessage(ref msg);
			}
        }

        private void PostMessageLoop()
        {
			if (_cookieAuthorizationManager != 0)
			{
				COMNative.CoRevokeClassObject(_cookieAuthorizationManager);
			}

            if (_gcTimer != null)
            {
                _gcTimer.Dispose();
            }

            // 1秒スリープして、CoRevokeClassObject()等で実行中の
            // スレッドの残処理時間を確保する。
            // (割り込みによるスレッドのスワップインのオーバーヘッドもおさえるはず)
            System.Threading.Thread.Sleep(1000);
        }

        public void Run()
        {
            // ロック
            lock (syncRoot)
            {
                // すでに実行しているならそのまま返る
                if (_bRunning)
                {
                    // A second call while the server is running returns at once instead of
                    // registering the factory again.
                    return;
                }
                _bRunning = true;
            }
            try
            {
                // メインスレッドでのCOMサーバ登録/クラスファクトリの用意
                this.PreMessageLoop();
                try
                {
                	// メインスレッドのメッセージポンプ(完了まで制御を返さない)
                	this.RunMessageLoop();
                }
                finally
                {
                    // Revocation runs even if the loop throws, and _bRunning is cleared last so
                    // Run can start again.
                    this.PostMessageLoop();
                }
            }
            finally
            {
                // ロック解除
                this._bRunning = false;
            }
        }

        public int Lock()
        {
            return System.Threading.Interlocked.Increment(ref _nLockCnt);
        }

        public int Unlock()
        {
            // Interlocked keeps the count correct when threads race. For example, with two live
            // objects the count is 2, and the second finalizer's decrement to 0 posts the quit
            // message.
            int nCount = System.Threading.Interlocked.Decrement(ref _nLockCnt);
            if (nCount == 0)
            {
                NativeMethod.PostThreadMessage(_nMainThreadID, NativeMethod.WM_QUIT,
                    UIntPtr.Zero, IntPtr.Zero);
            }
            return nCount;
        }

        public int GetLockCount()
        {
            return _nLockCnt;
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            AuthMgrExeCOMServer.Instance.Run();
        }
    }
}
