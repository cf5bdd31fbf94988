/*
 * Shows a standard message box that closes itself after a delay. The calling thread blocks in
 * MessageBox.Show while a thread-pool worker sleeps for the timeout and then closes the box. On
 * Windows the worker finds the native dialog by its caption and posts it a close message. Where
 * FindWindow cannot be loaded, as under Mono, it finds the open Form with that caption instead.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IAP_Download_USART;

namespace DM_TOOLS_USART.promptForm
{
    /// <summary>
    /// 超时后自动关闭的消息框。
    /// </summary>
    public class ShowMsg
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        private const int WM_CLOSE = 0x10;

        /// <summary>
        /// 显示消息框，timeout 毫秒后将它关闭；在此之前调用线程一直等待。
        /// </summary>
        public void ShowMessageBoxTimeout(string text, string caption, MessageBoxButtons buttons, int timeout)
        {
            // The worker is queued before Show because Show blocks this thread until the box is
            // closed. The caption and the delay travel to the worker in a CloseState.
            ThreadPool.QueueUserWorkItem(CloseMessageBox, new CloseState(caption, timeout));
            MessageBox.Show(text, caption, buttons);
        }

        private void CloseMessageBox(object state)
        {
            CloseState closeState = (CloseState)state;
            // This sleep runs on a pool thread, so it holds back only the close and not the UI. If
            // the user has already closed the box, the lookup below finds nothing and no close is
            // sent. With a timeout of 0 the worker may look before the box exists and leave it
            // open.
            Thread.Sleep(closeState.Timeout);
            try
            {
                // Windows: the message box is a native dialog found by its caption.
                IntPtr dlg = FindWindow("#32770", closeState.Caption);
                if (dlg != IntPtr.Zero)
                {
                    // PostMessage queues the close and returns at once, so the pool thread never
                    // waits on the dialog's own thread.
                    PostMessage(dlg, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (TypeLoadException)
            {
                // Mono has no FindWindow (DllNotFoundException or EntryPointNotFoundException):
                // the message box is a form listed in Application.OpenForms.
                Form box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.Text == closeState.Caption);
                if (box != null)
                {
                    // BeginInvoke runs Close on the thread that owns the form, not on this pool
                    // thread.
                    box.BeginInvoke(new MethodInvoker(box.Close));
                }
            }
        }
    }
}
