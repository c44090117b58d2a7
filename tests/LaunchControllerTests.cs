/*
 * Checks that LaunchController.CanRun is true on its own and false while a second process with
 * this process's name is running. That second process is a copy of the SystemDesk.exe from the
 * test output, renamed to match.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PrerequisitesAndSetup
{
    public class LaunchControllerTests
    {
        [Fact]
        public void CanRunOnlyWhileNoOtherCopyRuns()
        {
            Assert.True(LaunchController.CanRun());

            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Names the copy after the current process so the two process names match.
            string copy = Path.Combine(folder, Process.GetCurrentProcess().ProcessName);
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemDesk.exe"), copy);
            using (Process other = Process.Start(copy))
            {
                try
                {
                    Assert.False(LaunchController.CanRun());
                }
                finally
                {
                    // Kills the copy before deleting its folder, since the running file is inside
                    // it.
                    other.Kill();
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
