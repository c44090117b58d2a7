/*
 * Each test builds a throwaway installation. It points the registry and the application-data
 * folder at temporary paths, copies a SystemDesk.exe from the test output into Bin, and stores the
 * installation path in the registry. Dispose removes the key and the folder. The theory breaks one
 * step's precondition at a time and checks that RunUpdate's result begins with that step's
 * resource text.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PrerequisitesAndSetup
{
    public class FormSystemDeskUpdateTests : IDisposable
    {
        private const string KeyName = @"SOFTWARE\SystemDesk";
        /// <summary>
        /// One registry location is shared by all instances of this class, while each instance gets
        /// its own folder.
        /// </summary>
        private static readonly string registry = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string installation;
        private readonly string database;

        public FormSystemDeskUpdateTests()
        {
            // The registry path variable is read by the Mono runtime, and XDG_CONFIG_HOME places
            // the application-data folder under `folder`, which matches the `database` path below.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            installation = Path.Combine(folder, "SystemDesk");
            database = Path.Combine(folder, "PrerequisitesAndSetup", "UpdateInformations.txt");
            Directory.CreateDirectory(Path.Combine(installation, "Bin"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemDesk.exe"),
                Path.Combine(installation, "Bin", "SystemDesk.exe"));
            // Points RunUpdate's registry check at the fake installation.
            Registry.LocalMachine.CreateSubKey(KeyName).SetValue("InstallationPath", installation);
        }

        public void Dispose()
        {
            // Passing false stops this from throwing when a test case has already deleted the key.
            Registry.LocalMachine.DeleteSubKeyTree(KeyName, false);
            Directory.Delete(folder, true);
        }

        private static string RunUpdate()
        {
            using (FormSystemDeskUpdate form = new FormSystemDeskUpdate())
            {
                return form.RunUpdate();
            }
        }

        [Fact]
        public void RunUpdatePassesEveryStepAndRecordsTheUpdate()
        {
            Assert.Null(RunUpdate());
            // The copied SystemDesk.exe is expected to log its arguments here; the order shows
            // unregister ran before register.
            Assert.Equal(new[] { "/unregserver", "/regserver" }, File.ReadAllLines(Path.Combine(installation, "automation.txt")));
            Assert.True(File.Exists(Path.Combine(installation, "Setup.txt")));
            // The record line begins with the assembly version and a space, the format step 6
            // parses.
            Assert.StartsWith(typeof(FormSystemDeskUpdate).Assembly.GetName().Version + " ", File.ReadAllText(database));
        }

        [Theory]
        [InlineData("CheckSystemDeskInstallationError")]
        [InlineData("CheckSystemDeskRegistryError")]
        [InlineData("CheckSystemDeskTreeError")]
        [InlineData("CheckSystemDeskClosedError")]
        [InlineData("CheckForNewerHotfixesError")]
        [InlineData("DeploymentError")]
        public void RunUpdateStopsAtTheFailingStep(string error)
        {
            string systemDesk = Path.Combine(installation, "Bin", "SystemDesk.exe");
            string setup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setup.exe");
            Process running = null;
            if (error == "CheckSystemDeskInstallationError")
                Registry.LocalMachine.DeleteSubKeyTree(KeyName);
            if (error == "CheckSystemDeskRegistryError")
                Registry.LocalMachine.OpenSubKey(KeyName, true).DeleteValue("InstallationPath");
            if (error == "CheckSystemDeskTreeError")
                File.Delete(systemDesk);
            // A running process named SystemDesk trips the step 5 check.
            if (error == "CheckSystemDeskClosedError")
                running = Process.Start(systemDesk);
            if (error == "CheckForNewerHotfixesError")
            {
                Directory.CreateDirectory(Path.GetDirectoryName(database));
                // Records a version higher than the assembly's, so step 6 fails.
                File.WriteAllText(database, "99.0.0.0 " + DateTime.Now + Environment.NewLine);
            }
            if (error == "DeploymentError")
            {
                File.Move(setup, setup + ".bak");
                // /bin/false exits with a nonzero code, so RunAndWait reports failure; the
                // original Setup.exe is restored in the finally block.
                File.Copy("/bin/false", setup);
            }
            try
            {
                // StartsWith is used because Error appends a detail after the step text.
                Assert.StartsWith(Properties.Resources.ResourceManager.GetString(error), RunUpdate());
            }
            finally
            {
                running?.Kill();
                if (error == "DeploymentError")
                {
                    File.Delete(setup);
                    File.Move(setup + ".bak", setup);
                }
            }
        }
    }
}
