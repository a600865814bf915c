/*
 * Checks the machine before opening the Windows Forms main window, in this order: installed memory
 * read through WMI, a server product name in the registry, then the OS version number. If a check
 * fails or the user declines a warning, Main shows a message box and returns without running
 * FormMain.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Management;
using Microsoft.Win32;

namespace NASPT
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both rendering settings must be applied before the first window is created, and the
            // message boxes below count as windows. SetCompatibleTextRenderingDefault throws once
            // a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
            ManagementObjectCollection moc = mos.Get();
            // A return inside this loop ends Main, so the later checks never run.
            foreach (ManagementObject mo in moc)
            {
                ulong mem = UInt64.Parse(mo["TotalPhysicalMemory"].ToString());
                // The floor is 897 MiB (940,572,672 bytes), which is below the 1 GB named in the
                // message. A machine reporting slightly under 1 GiB still passes.
                if (mem < 1024 * 1024 * (UInt64)897)
                {
                    MessageBox.Show("NASPT Exerciser requires a minimum of 1GB installed memory", "Insufficient Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // 2147483648 is 2 GiB. A larger machine only gets a Yes/No warning, and Yes
                // continues to the OS checks.
                if (mem > 2147483648)
                {
                    if (MessageBox.Show("Client machine contains more than 2GB of memory.  This can skew results by allowing the client to cache large sections of data locally, rather than making requests to the NAS device.  The result will be higher scores than the NAS device itself can deliver.\n\nDo you want to continue?", "Large Memory Size", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }
            }
            

            Version osVer = Environment.OSVersion.Version;

            // Check server: the version string names no edition, so the product name is read
            // (missing, as under Mono, it is empty).
            if (Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "")).Contains("erver"))
            {
                MessageBox.Show("NASPT is designed for client operating systems and does not support server OSes.", "Unsupported Platform", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //check if new os
            if (osVer.Major > 6 || (osVer.Major == 6 && osVer.Minor >= 1))
            {
                if (MessageBox.Show("NASPT has not been validated on this operating system.\n" + Environment.OSVersion.VersionString, "NASPT support notice", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    Application.Run(new FormMain());
                }
            }
            else if (osVer.Major == 6 || (osVer.Major == 5 && osVer.Minor >= 1))
            {
                Application.Run(new FormMain());
            }
            else
            {
                MessageBox.Show("NASPT Exerciser only supports client versions of Windows XP and Windows Vista", "Unsupported Platform", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
    }
}
