namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Shared by the dialog tests: shows a dialog modally, runs the test's steps once it is shown
    /// and closes every message box it shows, keeping the text.
    /// </summary>
    internal static class DialogRunner
    {
        public static DialogResult Run<T>(T form, Action<T> steps, List<string> messages) where T : Form
        {
            using (MessageBoxCloser(messages))
            {
                Exception failure = null;
                form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        steps(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        form.Close();
                    }
                }));
                DialogResult result = form.ShowDialog();
                if (failure != null)
                {
                    throw new Exception("dialog step failed", failure);
                }
                return result;
            }
        }

        /// <summary>
        /// A started timer that closes every message box shown on this thread, keeping the text.
        /// </summary>
        public static Timer MessageBoxCloser(List<string> messages)
        {
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            closer.Start();
            return closer;
        }
    }
}
