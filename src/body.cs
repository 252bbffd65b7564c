using System.Drawing;

namespace QuickFileLocker
{
    /// <summary>
    /// Images and fixed texts of the options dialog. The two images are blank placeholders.
    /// </summary>
    internal static class body
    {
        public static Bitmap exit
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap check
        {
            get { return new Bitmap(16, 16); }
        }

        public const string RestartRequired = "Please restart the program for this change to take effect.";
        public const string AskForPasswordOnMarker = "|AskForPassword=True";
        public const string AskForPasswordOffMarker = "|AskForPassword=False";
        public const string SettingsEncryptionKey = "QuickFileLockerSettings";

        public const string ElevatedVerb = "runas";
        public const string InstallerFileName = "cmd.exe";
        public const string InstallerArgsPrefix = "/C copy /Y \"";
        public const string InstallerArgsSeparator = "\" \"";
        public const string PathQuote = "\"";
        public const string ShellExtSource32 = "SysExt32.dll";
        public const string ShellExtSource64 = "SysExt64.dll";
        public const string RegisterToolFileName = "regsvr32.exe";
        public const string RegisterArgsPrefix = "/s \"";
        public const string CheckArgsPrefix = "/s /check \"";
        public const string AlternateSystemFolderSuffix = "\\..\\SysWOW64";
        public const string RegShellExtMsgBoxText = "The shell extension could not be installed.";
        public const string RegShellExtMsgBoxText2 = "The shell extension could not be registered.";
        public const string RegShellExtMsgBoxText3 = "The shell extension is registered.";

        public const string StartupRunKeyPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        public const string LockAllValueName = "QuickFileLocker";
        public const string LockAllCommandSuffix = "\\QuickFileLocker.exe\" Lock";
    }
}
