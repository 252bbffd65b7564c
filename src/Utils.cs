using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;

namespace QuickFileLocker
{
    public static class Functions
    {
        /// <summary>
        /// The shell extension DLL in the system folder.
        /// </summary>
        public static string SysExtPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "SysExt.dll"); }
        }

        public static bool Is64Bit
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }

    public static class Utils
    {
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetCurrentWindowHandle();

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        /// <summary>
        /// Unlocks the listed files that are locked inside the given folder. A plain file has
        /// nothing inside it and counts as done.
        /// </summary>
        public static bool RenameSubFiles(string path)
        {
            if (!Directory.Exists(path))
            {
                return true;
            }
            // The helper's constructor clears ErrorMsg, which still holds the caller's errors.
            string errorMsg = LockHelper.ErrorMsg;
            LockHelper helper = new LockHelper();
            LockHelper.ErrorMsg = errorMsg;
            foreach (DataRow row in MyDocs.LockTable.Select("o_ID = '" + MyDocs.Sanitize(path) + "' AND FilePath <> ''"))
            {
                DataRow dr = row;
                if (!helper.UnLockFile(ref dr))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
