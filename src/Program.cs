/*
 * Removes one folder from the semicolon-separated DevicePath value under the local machine's
 * Windows CurrentVersion registry key, taking the folder from the first command-line argument.
 * Entries are compared with the folder after trimming spaces and backslashes, ignoring case, and
 * the remaining entries are written back with the value's existing kind; any exception ends the
 * program silently.
 */
using System;

namespace RemoveDevicePathFromRegistryKey
{
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] commandLineArgs)
        {
            try
            {
                if (commandLineArgs.Length < 1)
                {
                    return;
                }

                string strFolderPath = commandLineArgs[0].Trim();
                // Leading and trailing backslashes are stripped so that, for example,
                // "C:\Drivers\" and "C:\Drivers" match the same entry.
                strFolderPath = strFolderPath.Trim(@"\".ToCharArray());
                if (strFolderPath.Length == 0)
                {
                    return;
                }

                Microsoft.Win32.RegistryKey cWindowsKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey
                    (
                        "SOFTWARE\\Microsoft\\Windows\\CurrentVersion",
                        true
                    );
                using (cWindowsKey)
                {
                    // DoNotExpandEnvironmentNames keeps tokens such as %SystemRoot% unexpanded, so
                    // they are written back exactly as stored.
                    string strDevicePath = (cWindowsKey.GetValue
                        (
                            "DevicePath",
                            null,
                            Microsoft.Win32.RegistryValueOptions.DoNotExpandEnvironmentNames
                        ) as string).Trim();

                    string[] astrDevicePath = strDevicePath.Split(";".ToCharArray());

                    string strNewDevicePath = string.Empty;
                    foreach (string strPath in astrDevicePath)
                    {
                        string strUnifiedPath = strPath.Trim();

                        strUnifiedPath = strUnifiedPath.Trim(@"\".ToCharArray());
                        if (strUnifiedPath.ToLower() == strFolderPath.ToLower())
                        {
                            continue;
                        }

                        // Each kept entry is written back trimmed, followed by a separator; empty
                        // entries in the middle survive, since only the ends are trimmed
                        // afterwards, so "a;;b" becomes "a;;b".
                        strNewDevicePath += strUnifiedPath + ";";
                    }

                    strNewDevicePath = strNewDevicePath.Trim(";".ToCharArray());
                    // Reusing the current value kind keeps an expandable string value expandable.
                    cWindowsKey.SetValue("DevicePath", strNewDevicePath, cWindowsKey.GetValueKind("DevicePath"));
                }
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
