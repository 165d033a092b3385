/*
 * Shows a cancel dialog on its own thread while the caller keeps working, and reports whether the
 * user closed it. ShowCancelForm starts DoWork, which waits one second before showing the form
 * modally, so a job that calls CloseCancelForm within that time never shows it. The closeRequested
 * and cancelFormWillShow flags are shared between the two threads under lockObj. They decide
 * whether the form still gets shown and whether closing must wait for it. IsCancel becomes true
 * only when the dialog ends without a close request.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms;
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// Work Folder Manager中断フォームコントローラクラス
    /// </summary>
    public sealed class DWDICancelFormController : IDisposable
    {
        /// <summary>
        /// 破棄済みフラグ
        /// </summary>
        private bool isDisposed = false;
        /// <summary>
        /// 中断フォーム表示変更待機時間(ミリ秒)
        /// </summary>
        private const Int32 CancelFormShowedWaiting = 1000;
        /// <summary>
        /// 中断フォーム変更待機時間(ミリ秒)
        /// </summary>
        private const Int32 CancelFormChange2ModelMonitorTime = 100;
        /// <summary>
        /// 排他ロック用オブジェクト
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// スレッドオブジェクト
        /// </summary>
        private Thread thread;
        /// <summary>
        /// 中断が行われたかどうか
        /// </summary>
        private bool cancel;
        /// <summary>
        /// Work Folder Manager中断フォーム
        /// </summary>
        private DWDIWFCancelForm form;
        /// <summary>
        /// 中断フォームクローズ要求済みフラグ
        /// </summary>
        private bool closeRequested = false;
        /// <summary>
        /// 中断フォーム表示済みフラグ
        /// </summary>
        private bool cancelFormWillShow = false;

        /// <summary>
        /// 中断が行われたかどうかを取得する。
        /// </summary>
        public bool IsCancel
        {
            get
            {
                // True only after DoWork saw the dialog end while closeRequested was still false.
                return this.cancel;
            }

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DWDICancelFormController()
        {
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DWDICancelFormController()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Work Folder Manager中断フォームを表示する。
        /// </summary>
        public void ShowCancelForm()
        {
            // Each call makes a new thread, and DoWork reads this.thread, so the field is assigned
            // before Start.
            this.thread = new Thread(this.DoWork);
            this.thread.Start();
        }

        /// <summary>
        /// Work Folder Manager中断フォームを閉じる。
        /// </summary>
        public void CloseCancelForm()
        {
            // Once the user has cancelled, the dialog has already ended and there is nothing left
            // to close.
            if (!this.IsCancel)
            {
                lock (this.lockObj)
                {
                    this.closeRequested = true;
                    // If DoWork has not yet reached its second check, the flag set above makes it
                    // return without showing the form.
                    if (!this.cancelFormWillShow)
                    {
                        return;
                    }

                    //モーダル表示状態になるまで待機
                    while (!this.form.Modal)
                    {
                        Thread.Sleep(CancelFormChange2ModelMonitorTime);
                    }

                    this.form.CallFormClose();
                }
            }
        }

        #region IDisposable メンバ
        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">(true):マネージリソース破棄処理</param>
        private void Dispose(Boolean disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    if (this.form != null)
                    {
                        try
                        {
                            this.form.Dispose();
                        }
                        catch
                        {
                        }
                        finally
                        {
                            this.form = null;
                        }
                    }
                }

            }
            // Set on the finalizer path as well, so a later Dispose(true) skips the form.
            this.isDisposed = true;
        }
        #endregion
        /// <summary>
        /// 中断フォーム生成処理
        /// </summary>
        private void DoWork()
        {
            try
            {
                //カルチャを決定
                this.thread.CurrentUICulture = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                // Gives the caller one second (CancelFormShowedWaiting) to finish and call
                // CloseCancelForm, in which case nothing is shown.
                Thread.Sleep(CancelFormShowedWaiting);
                lock (this.lockObj)
                {
                    if (this.closeRequested)
                    {
                        return;
                    }
                    this.cancelFormWillShow = false;
                }

                // The form goes into both the local and the field so that CloseCancelForm and
                // Dispose can reach it. The using block disposes it when the dialog returns or on
                // an early return.
                using (DWDIWFCancelForm f = this.form = new DWDIWFCancelForm())
                {
                    lock (this.lockObj)
                    {
                        //中断フォームクローズ要求されたら中止
                        if (this.closeRequested)
                        {
                            return;
                        }
                        this.cancelFormWillShow = true;
                    }

                    this.form.ShowDialog();
                    // A dialog that ends without a close request means the user closed it, which
                    // counts as cancellation.
                    if (!this.closeRequested)
                    {
                        this.cancel = true;
                    }
                }
            }
            catch
            {
                // Any error on this thread is swallowed after an attempt to close the form, and
                // cancel is not set on this path.
                if (this.form != null)
                {
                    try
                    {
                        this.form.Close();
                    }
                    catch
                    {
                    }

                }
            }

        }
    }
}
