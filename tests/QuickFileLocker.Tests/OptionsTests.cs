/*
 * Opens the options dialog, from the main menu or directly, and checks that it shows the stored
 * settings and that OK writes the changes back. It also checks which changes bring up a message,
 * and the side effects of two options in the registry and on disk. A test changes the loaded
 * dialog through a callback before OK is clicked, then reads the texts of any windows that opened
 * after the options form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Parallel to Boxes: the setting at each index is shown by the check box at the same
        /// index, so both arrays must keep the same order and length.
        /// </summary>
        private static readonly string[] Flags =
        {
            "AskForSubDirs", "RemoveUnlock", "MinimizeToTray", "StartMinimized", "HK1Enable", "HK2Enable", "HK3Enable",
            "HK1Alt", "HK1Ctrl", "HK1Shift", "HK1Win", "HK2Alt", "HK2Ctrl", "HK2Shift", "HK2Win",
            "HK3Alt", "HK3Ctrl", "HK3Shift", "HK3Win", "ShowMsgOnActionSuccess", "HideLockedFiles", "AskForLockOnExit",
        };

        private static readonly string[] Boxes =
        {
            "cbAskForSubdirs", "cbRemoveUnlock", "cbMinToTray", "cbStartMinimized", "cbHK1Enable", "cbHK2Enable", "cbHK3Enable",
            "cbHK1Alt", "cbHK1Ctrl", "cbHK1Shift", "cbHK1Windows", "cbHK2Alt", "cbHK2Ctrl", "cbHK2Shift", "cbHK2Windows",
            "cbHK3Alt", "cbHK3Ctrl", "cbHK3Shift", "cbHK3Windows", "cbShowMessageOnSuccess", "cbHideLockedFiles", "cbAskForLockOnExit",
        };

        /// <summary>
        /// Reads the QuickFileLocker value under the current user's Run key, which Windows starts
        /// at logon; GetValue gives null when the value is absent.
        /// </summary>
        private static string RunValue()
        {
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                return (string)run.GetValue("QuickFileLocker");
            }
        }

        /// <summary>
        /// Opens the options from the main menu; the answer sees the loaded dialog, then OK is
        /// clicked. Returns the texts of the windows that opened.
        /// </summary>
        private static string[] OpenOptions(frmMain main, Action<Form> change)
        {
            using (Dialogs dialogs = new Dialogs(form =>
            {
                change(form);
                Ui.Get<Button>(form, "btnOK").PerformClick();
            }))
            {
                Ui.ClickItem(main, "mnuOptions");
                // Texts[0] is the options form itself and is skipped, so an empty result means
                // that OK opened no message.
                return dialogs.Texts.GetRange(1, dialogs.Texts.Count - 1).ToArray();
            }
        }

        [Fact]
        public void OptionsShowEverySettingAndOkSavesEveryOne()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                // Even indexes are stored true and odd ones false. Every box is toggled, so each
                // shown value must match its index's parity and each saved value the opposite; for
                // example, AskForSubDirs at index 0 shows checked and is saved false.
                for (int i = 0; i < Flags.Length; i++)
                {
                    Ui.Settings[Flags[i]] = i % 2 == 0;
                }
                // DoNotRenameFolder 2 must show as rbNeverRename; choosing rbAsk instead saves 1.
                Ui.Settings["DoNotRenameFolder"] = 2;
                Ui.Settings["HK1"] = "F5";
                Ui.Settings["HK2"] = "K";
                Ui.Settings["HK3"] = "7";
                bool[] shown = new bool[Boxes.Length];
                string[] messages = OpenOptions(main, form =>
                {
                    for (int i = 0; i < Boxes.Length; i++)
                    {
                        CheckBox box = Ui.Get<CheckBox>(form, Boxes[i]);
                        shown[i] = box.Checked;
                        box.Checked = !box.Checked;
                    }
                    Assert.True(Ui.Get<RadioButton>(form, "rbNeverRename").Checked);
                    Assert.Equal("F5|K|7", Ui.Get<ComboBox>(form, "cbHotkeyToggle").Text + "|" + Ui.Get<ComboBox>(form, "cbHotkeyLock").Text + "|" + Ui.Get<ComboBox>(form, "cbHotkeyUnlock").Text);
                    // cbAskForPassword must show as checked. After OK, AskForPassword holds a
                    // non-empty value.
                    Assert.True(Ui.Get<CheckBox>(form, "cbAskForPassword").Checked);
                    Ui.Get<RadioButton>(form, "rbAsk").Checked = true;
                    Ui.Get<ComboBox>(form, "cbHotkeyToggle").SelectedItem = "F6";
                    Ui.Get<ComboBox>(form, "cbHotkeyLock").SelectedItem = "L";
                    // An empty selection for the unlock hotkey saves HK3 as an empty string,
                    // giving F6|L| below.
                    Ui.Get<ComboBox>(form, "cbHotkeyUnlock").SelectedItem = "";
                });
                Assert.Empty(messages);
                for (int i = 0; i < Flags.Length; i++)
                {
                    Assert.Equal(i % 2 == 0, shown[i]);
                    Assert.Equal(i % 2 != 0, Ui.Settings[Flags[i]]);
                }
                Assert.Equal(1, Ui.Settings["DoNotRenameFolder"]);
                Assert.Equal("F6|L|", Ui.Settings["HK1"] + "|" + Ui.Settings["HK2"] + "|" + Ui.Settings["HK3"]);
                Assert.NotEqual("", Ui.Settings["AskForPassword"]);
                // Calls the hook's unregister so that the hotkeys saved here do not stay active
                // after the test.
                main.hook.HookUnregisterHotKey();
            });
        }

        [Fact]
        public void RestartNoticeOnlyWhenStealthModeChanges()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                // An OK with no changes gives no message.
                Assert.Empty(OpenOptions(main, form => { }));
                // Cleared as in the logon test. Only ticking cbStealth brings the restart notice,
                // and StealthMode is then saved true.
                Ui.Settings["AskForPassword"] = "";
                Assert.Equal(new[] { "Please restart the program for this change to take effect." }, OpenOptions(main, form => Ui.Get<CheckBox>(form, "cbStealth").Checked = true));
                Assert.True((bool)Ui.Settings["StealthMode"]);
            });
        }

        [Fact]
        public void LockAllAtLogonWritesAndRemovesTheRunValue()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                OpenOptions(main, form => Ui.Get<CheckBox>(form, "cbLockAllOnStartup").Checked = true);
                // The Run value is the quoted path of the program in the startup folder followed
                // by the Lock argument.
                Assert.Equal("\"" + Application.StartupPath + "\\QuickFileLocker.exe\" Lock", RunValue());
                // OK keeps the password choice under the hidden key, which the next load reads.
                Ui.Settings["AskForPassword"] = "";
                OpenOptions(main, form =>
                {
                    // The reopened dialog shows the box as ticked from the Run value; unticking it
                    // removes the value.
                    Assert.True(Ui.Get<CheckBox>(form, "cbLockAllOnStartup").Checked);
                    Ui.Get<CheckBox>(form, "cbLockAllOnStartup").Checked = false;
                });
                Assert.Null(RunValue());
            });
        }

        [Fact]
        public void RegisterShellExtensionInstallsRegistersAndReports()
        {
            Ui.Run(() =>
            {
                // The extension for the OS bitness is taken from the startup folder and written as
                // SysExt.dll into the current directory. The test therefore points the current
                // directory at a fresh folder and restores it in finally.
                string previous = Environment.CurrentDirectory;
                string source = Path.Combine(Application.StartupPath, Environment.Is64BitOperatingSystem ? "SysExt64.dll" : "SysExt32.dll");
                Environment.CurrentDirectory = Ui.NewFolder();
                try
                {
                    frmOptions options = new frmOptions();
                    options.Show();
                    using (Dialogs dialogs = new Dialogs())
                    {
                        // A start that fails, as when the elevation prompt is declined, is reported.
                        string path = Environment.GetEnvironmentVariable("PATH");
                        Environment.SetEnvironmentVariable("PATH", "");
                        try
                        {
                            Ui.Get<Button>(options, "btnRegisterShellExt").PerformClick();
                        }
                        finally
                        {
                            Environment.SetEnvironmentVariable("PATH", path);
                        }
                        // This click fails again, because the source dll has not been written yet.
                        // After it is written, the third click copies it and reports that it is
                        // registered.
                        Ui.Get<Button>(options, "btnRegisterShellExt").PerformClick();
                        File.WriteAllText(source, "shell extension");
                        Ui.Get<Button>(options, "btnRegisterShellExt").PerformClick();
                        Assert.Equal(new[] { "The shell extension could not be installed.", "The shell extension could not be installed.", "The shell extension is registered." }, dialogs.Texts);
                    }
                    Assert.Equal("shell extension", File.ReadAllText("SysExt.dll"));
                }
                finally
                {
                    File.Delete(source);
                    Environment.CurrentDirectory = previous;
                }
            });
        }
    }
}
