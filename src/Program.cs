/*
 * Starts the app on an STA thread, runs the main form only if LaunchController.CanRun returns
 * true, and turns any exception into an error dialog.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace PrerequisitesAndSetup
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // When CanRun returns false, Main exits without showing any window.
                if (LaunchController.CanRun())
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new FormSystemDeskUpdate());
                }
                
            }
            catch (System.Security.SecurityException)
            {
                // This catch must stay before the Exception catch, which would otherwise also
                // match it.
                MessageBox.Show(Properties.Resources.CheckAdminRightsSuggestion,
                            Properties.Resources.FormCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Puts the exception's full text, stack trace included, after a blank line.
                MessageBox.Show(Properties.Resources.GlobalError+"\n\n"
                                    +ex.ToString(),
                            Properties.Resources.FormCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
