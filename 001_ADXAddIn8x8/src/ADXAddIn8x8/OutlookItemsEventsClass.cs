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
        public static void ShowProgress(string message = "")
        {
            // The progress form runs its own message loop on a separate STA thread, so Outlook's
            // UI thread is not blocked while it is shown.
            Thread t = new Thread(() =>
            {
                try
                {
                    // Only one progress form exists at a time; a second call while one is open
                    // does nothing.
                    if (progressForm != null)
                    {
                        return;
                    }
                    progressForm = new ProgressForm(message);
                    System.Windows.Forms.Application.Run(progressForm);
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
                if (progressForm == null)
                {
                    return;
                }
                // The form belongs to the progress thread, so closing has to be marshalled through
                // Invoke before the reference is disposed and cleared.
                progressForm.Invoke(new Action(progressForm.CloseWithTimeout));
                progressForm.Dispose();
                progressForm = null;
            }
            catch (Exception ex)
            {
                Common.Logger.LogError(ex);
            }
        }
    }
}
