/*
 * Keeps the program to one running instance: if another process with the same name exists, its
 * main window is restored and brought forward, and the caller is told not to run.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PrerequisitesAndSetup
{
    internal class LaunchController
    {
        [DllImport("user32.dll")]
        static extern Int32 SetForegroundWindow(IntPtr hwnd); 

        [DllImport("user32.dll")]
        static extern Int32 IsIconic(IntPtr hwnd); 

        [DllImport("user32.dll")]
        static extern Int32 OpenIcon(IntPtr hwnd);

        /// <summary>
        /// Returns false after focusing every other same-named process, or true when this process
        /// is the only one.
        /// </summary>
        public static bool CanRun() 
        {
            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);

            // The list includes the current process, so a length above one means another instance
            // exists.
            if (processes.Length > 1)
            {
                foreach (Process p in processes)
                {
                    if (p.Id != Process.GetCurrentProcess().Id)
                    {
                        IntPtr handle = p.MainWindowHandle;

                        // A nonzero result means the window is minimized, so it is restored before
                        // being brought to the foreground.
                        if (IsIconic(handle) != 0)
                        {
                            OpenIcon(handle);
                        }

                        SetForegroundWindow(handle);
                    }
                }

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
