/*
 * A wizard form that checks an installation and then updates it. The first click on the next
 * button moves `page` to 2. The second click runs RunUpdate on the UI thread and, on success,
 * moves `page` to 4; from then on the button closes the form. RunUpdate works through steps 0 to
 * 10. Before each step it calls Step, which stores that step's error text in `stepError` and
 * advances the progress bar, whose Maximum is 11. Any early return or caught exception therefore
 * reports the error of the step in progress. AddMessage writes to the list box and to the log
 * file, so it needs `logFile` to be set first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PrerequisitesAndSetup
{
    public partial class FormSystemDeskUpdate : Form
    {
        private const string SystemDeskKeyName = @"SOFTWARE\SystemDesk";
        private const string InstallationPathValueName = "InstallationPath";

        /// <summary>
        /// Holds 1 before the first click and 2 when the update is ready to run or to run again. It
        /// holds 4 after a successful run, and any value other than 1 or 2 makes the next button
        /// close the form.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Set during step 0; AddMessage appends to it, so no message can be logged before then.
        /// </summary>
        private string logFile;
        /// <summary>
        /// The error text that RunUpdate returns if the current step fails, and that Error uses as
        /// the leading part of its result.
        /// </summary>
        private string stepError;

        public FormSystemDeskUpdate()
        {
            InitializeComponent();
            Text = Properties.Resources.FormCaption;
            labelText.Text = Properties.Resources.InitialLabelText1;
            buttonNextRun.Text = Properties.Resources.NextRunButtonText1;
            buttonCancel.Text = Properties.Resources.CancelButtonText;
        }

        private void buttonNextRun_Click(object sender, EventArgs e)
        {
            if (page == 1)
            {
                page = 2;
                labelText.Text = Properties.Resources.InitialLabelText2;
                buttonNextRun.Text = Properties.Resources.NextRunButtonText2;
            }
            else if (page == 2)
            {
                labelText.Text = Properties.Resources.InitialLabelText3;
                // Both buttons stay disabled while RunUpdate blocks the UI thread, so neither can
                // be clicked again mid-run.
                buttonNextRun.Enabled = false;
                buttonCancel.Enabled = false;
                string error = RunUpdate();
                if (error == null)
                {
                    page = 4;
                    labelText.Text = Properties.Resources.InitialLabelText4;
                    buttonNextRun.Text = Properties.Resources.NextRunButtonText3;
                }
                else
                {
                    MessageBox.Show(error, Properties.Resources.FormCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On failure `page` stays 2, so the next click reruns the whole update from
                    // step 0.
                    labelText.Text = Properties.Resources.InitialLabelText2;
                    buttonCancel.Enabled = true;
                }
                buttonNextRun.Enabled = true;
            }
            else
            {
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing needs a Yes; No leaves the wizard where it was.
            if (MessageBox.Show(Properties.Resources.messageCancelSetup, Properties.Resources.FormCaption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Close();
            }
        }

        /// <summary>
        /// Runs the steps of the update in order. Returns null when all passed, else the
        /// error text of the failing step.
        /// </summary>
        internal string RunUpdate()
        {
            // Clears the messages from any earlier failed run.
            listBoxMessages.Items.Clear();
            try
            {
                // No message is passed here, because AddMessage would append to a log file that
                // does not exist yet.
                Step(0, Properties.Resources.CreateUserApplicationDirectoryError, null);
                string directory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PrerequisitesAndSetup");
                Directory.CreateDirectory(directory);
                // From here a failure to write the log reports the log-file error instead of the
                // directory error.
                stepError = Properties.Resources.WriteLogfileError;
                logFile = Path.Combine(directory, "PrerequisitesAndSetup.log");
                // Empties the log at the start of every run.
                File.WriteAllText(logFile, string.Empty);

                Step(1, Properties.Resources.CheckAdminRightsError, Properties.Resources.messageCheckAdminUserRights);
                if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    // These checks return the bare step error; the registry and file checks go
                    // through Error to add a detail.
                    return stepError;
                }

                Step(2, Properties.Resources.CheckSystemDeskInstallationError, Properties.Resources.messageCheckSystemDeskInstallation);
                string installationPath;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SystemDeskKeyName))
                {
                    if (key == null)
                    {
                        // The detail names the full key, for example
                        // HKEY_LOCAL_MACHINE\SOFTWARE\SystemDesk.
                        return Error(Properties.Resources.RegistryKeyNotFound + " " + Registry.LocalMachine.Name + @"\" + SystemDeskKeyName);
                    }

                    // Runs inside the `using` because reading the value needs the key still open.
                    Step(3, Properties.Resources.CheckSystemDeskRegistryError, Properties.Resources.messageCheckRegistry);
                    // The `as` cast gives null both when the value is missing and when it is not a
                    // string.
                    installationPath = key.GetValue(InstallationPathValueName) as string;
                    if (installationPath == null)
                    {
                        return Error(Properties.Resources.RegistryKeyValueNotFound + " " + InstallationPathValueName);
                    }
                }

                Step(4, Properties.Resources.CheckSystemDeskTreeError, Properties.Resources.messageCheckSystemDeskTree);
                // For an InstallationPath of C:\Tools\SystemDesk this gives
                // C:\Tools\SystemDesk\Bin\SystemDesk.exe.
                string systemDesk = Path.Combine(installationPath, "Bin", "SystemDesk.exe");
                if (!File.Exists(systemDesk))
                {
                    return Error(Properties.Resources.ExecutableNotFound + " " + systemDesk);
                }

                Step(5, Properties.Resources.CheckSystemDeskClosedError, Properties.Resources.messageCheckSystemDeskClosed);
                // Any running process with this name stops the update.
                if (Process.GetProcessesByName("SystemDesk").Length > 0)
                {
                    return stepError;
                }

                // This assembly's own version is the version being installed, and step 10 records
                // it.
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                Step(6, Properties.Resources.CheckForNewerHotfixesError,
                    Properties.Resources.messageCheckForNewerHotfixes1 + version + Properties.Resources.messageCheckForNewerHotfixes2);
                string database = Path.Combine(directory, "UpdateInformations.txt");
                AddMessage(Properties.Resources.messageDataBaseForUpdateInformations1 + database
                    + Properties.Resources.messageDataBaseForUpdateInformations2);
                if (File.Exists(database))
                {
                    // Each line is expected in the form step 10 writes: a version, a space, then a
                    // timestamp. If the first token does not parse, Version throws, and the catch
                    // returns the step 6 error.
                    foreach (string line in File.ReadAllLines(database))
                    {
                        Version installed = new Version(line.Split(' ')[0]);
                        if (installed > version)
                        {
                            return Error(installed.ToString());
                        }
                    }
                }

                Step(7, Properties.Resources.UnregisterAutomationError, Properties.Resources.messageUnregisterAutomation);
                // Automation is unregistered before Setup.exe runs and registered again after it.
                if (!RunAndWait(systemDesk, "/unregserver"))
                {
                    return stepError;
                }

                Step(8, Properties.Resources.DeploymentError, Properties.Resources.messageStartDeploymenSetup);
                // Setup.exe is looked for beside this program, not in the installation.
                string setup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setup.exe");
                if (!File.Exists(setup))
                {
                    return Error(Properties.Resources.ExecutableNotFound + " " + setup);
                }
                // The quotes keep an installation path that contains spaces as one argument.
                if (!RunAndWait(setup, "\"" + installationPath + "\""))
                {
                    return stepError;
                }

                Step(9, Properties.Resources.RegisterAutomationError, Properties.Resources.messageRegisterAutomation);
                if (!RunAndWait(systemDesk, "/regserver"))
                {
                    return stepError;
                }

                Step(10, Properties.Resources.PreparingFileError, Properties.Resources.messageWriteUpdateInformations);
                // Appends the record that step 6 reads on later runs.
                File.AppendAllText(database, version + " " + DateTime.Now + Environment.NewLine);
                return null;
            }
            catch (Exception)
            {
                // Any exception from a step is turned into that step's error text, without the
                // exception message.
                return stepError;
            }
        }

        private void Step(int step, string error, string message)
        {
            stepError = error;
            // Sets the bar to step + 1, so step 0 shows 1 and step 10 fills it to the Maximum of
            // 11.
            progressBar.Value = step + 1;
            // Steps 0 to 6 share the first label, steps 7 and 8 each have their own, and steps 9
            // and 10 share the last.
            labelProgressBar.Text = step < 7 ? Properties.Resources.ProgessbarLabelText1
                : step == 7 ? Properties.Resources.ProgessbarLabelText2
                : step == 8 ? Properties.Resources.ProgessbarLabelText3
                : Properties.Resources.ProgessbarLabelText4;
            if (message != null)
            {
                AddMessage(message);
            }
            // Forces a repaint, because the UI thread is busy inside RunUpdate and would not
            // otherwise show progress.
            Refresh();
        }

        private void AddMessage(string message)
        {
            listBoxMessages.Items.Add(message);
            // Swaps in the log-writing error while appending. If AppendAllText throws, RunUpdate's
            // catch returns that error; otherwise the step's own error is restored.
            string error = stepError;
            stepError = Properties.Resources.WritingLogfileError;
            File.AppendAllText(logFile, DateTime.Now + " " + message + Environment.NewLine);
            stepError = error;
        }

        private string Error(string detail)
        {
            // An error of "E" with detail "D" becomes "E", a blank line, then "D".
            return stepError + "\n\n" + detail;
        }

        private static bool RunAndWait(string fileName, string arguments)
        {
            using (Process process = Process.Start(fileName, arguments))
            {
                process.WaitForExit();
                // Blocks until the process exits; only exit code 0 counts as success.
                return process.ExitCode == 0;
            }
        }
    }
}
