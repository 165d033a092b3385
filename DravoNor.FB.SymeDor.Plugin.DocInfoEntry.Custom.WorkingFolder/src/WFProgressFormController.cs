/*
 * Shows a progress form on its own STA background thread, which runs its own message loop, so the
 * calling thread can keep working while the form stays responsive and can be cancelled.
 * ShowProgressForm must be called first. It blocks on the shared event until the form is shown or
 * closed. Before that call the form field is null, so RefreshProgressForm and CloseProgressForm do
 * nothing. Both go through Call, which runs the action on the form thread and drops it once the
 * form is disposed or has no handle.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// Working Folder 送信進捗フォームコントローラクラス。
    /// フォームは専用スレッドで動くため、呼び出し側が通信を待っている間も表示・中断できます。
    /// </summary>
    public sealed class WFProgressFormController
    {
        private readonly ManualResetEvent shown = new ManualResetEvent(false);
        private DWDIWFProgressForm form;
        /// <summary>
        /// Volatile because it is set on the form thread and read on the caller's thread through
        /// IsCancel.
        /// </summary>
        private volatile bool cancel;

        /// <summary>
        /// 中断が行われたかどうかを取得する。
        /// </summary>
        public bool IsCancel
        {
            get { return this.cancel; }
        }

        /// <summary>
        /// 進捗フォームを表示する。
        /// </summary>
        /// <param name="owner">呼び出し元のウィンドウ</param>
        public void ShowProgressForm(IWin32Window owner)
        {
            Thread thread = new Thread(() =>
            {
                this.form = new DWDIWFProgressForm();
                this.form.Canceled += (s, e) => this.cancel = true;
                this.form.Shown += (s, e) => this.shown.Set();
                // Closing also releases the event, so a form that closes before it is shown never
                // leaves ShowProgressForm waiting.
                this.form.FormClosed += (s, e) => this.shown.Set();
                Application.Run(this.form);
            });
            thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment, and as a background thread it does
            // not keep the process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            this.shown.WaitOne();
        }

        /// <summary>
        /// 進捗表示を更新する。
        /// </summary>
        public void RefreshProgressForm(int current, int total, string filePath)
        {
            Call(() => this.form.ShowProgress(current, total, filePath));
        }

        /// <summary>
        /// 進捗フォームを閉じる。
        /// </summary>
        public void CloseProgressForm()
        {
            Call(() => this.form.Close());
        }

        private void Call(Action action)
        {
            DWDIWFProgressForm f = this.form;
            try
            {
                if (f != null && !f.IsDisposed && f.IsHandleCreated)
                {
                    // Invoke waits until the action has run on the form thread. The exceptions
                    // below come from a form that closes between the check and the call.
                    f.Invoke(action);
                }
            }
            catch (ObjectDisposedException)
            {
                // 既に閉じられている
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
