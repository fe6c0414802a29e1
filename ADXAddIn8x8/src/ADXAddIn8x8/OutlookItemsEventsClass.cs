using System;
using System.Threading;
using System.Windows.Forms;

namespace ADXAddIn8x8
{
    public class OutlookItemsEventsClass
    {
        private const int PROCESS_SEND = 1;
        private const int PROCESS_BEFORE_DELETE = 2;
        private static ProgressForm progressForm = null;
        private static readonly object progressLock = new object();
        public static void ShowProgress(string message = "")
        {
            // Only one progress form exists at a time; a second call while one is open does
            // nothing. The form is taken here, so a HideProgress that comes before the thread
            // below has run still finds it.
            ProgressForm form;
            lock (progressLock)
            {
                if (progressForm != null)
                {
                    return;
                }
                form = progressForm = new ProgressForm(message);
            }
            // The progress form runs its own message loop on a separate STA thread, so Outlook's
            // UI thread is not blocked while it is shown.
            Thread t = new Thread(() =>
            {
                try
                {
                    lock (progressLock)
                    {
                        // Hidden already: nothing to show.
                        if (progressForm != form)
                        {
                            return;
                        }
                        // Creates the window on this thread, so HideProgress can Invoke from now on.
                        IntPtr handle = form.Handle;
                    }
                    System.Windows.Forms.Application.Run(form);
                }
                catch (Exception ex)
                {
                    Common.Logger.LogError(ex);
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();

        }

        public static void HideProgress()
        {
            try
            {
                lock (progressLock)
                {
                    if (progressForm == null)
                    {
                        return;
                    }
                    // The form belongs to the progress thread, so closing has to be marshalled
                    // through Invoke before the reference is disposed and cleared; a form whose
                    // thread has not made its window yet is only disposed, and that thread then
                    // leaves it unshown.
                    if (progressForm.IsHandleCreated)
                    {
                        progressForm.Invoke(new Action(progressForm.CloseWithTimeout));
                    }
                    progressForm.Dispose();
                    progressForm = null;
                }
            }
            catch (Exception ex)
            {
                Common.Logger.LogError(ex);
            }
        }
    }
}
