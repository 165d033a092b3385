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
            using (var closer = new Timer { Interval = 200 })
            {
                Exception failure = null;
                closer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                closer.Start();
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
    }
}
