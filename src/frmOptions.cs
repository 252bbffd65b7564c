/*
 * Shows the application's settings in a dialog, saves them back, and installs or checks a shell
 * extension. On Load the form copies Properties.Settings.Default, the current-user startup
 * registry value and frmEncryptionPassword.AskForPassword into its controls. The OK handler writes
 * the controls back, changes the startup registry value only when its box changed, and registers
 * the enabled hotkeys again through frmMain.Instance. Cancel only sets the dialog result, so
 * nothing is written. The two shell-extension buttons start external programs with
 * body.ElevatedVerb through TryStart, wait for each to exit, and pick the next step from its exit
 * code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace QuickFileLocker
{
    public partial class frmOptions : CustomForm
    {
        public frmOptions()
        {
            // Builds the controls and wires frmOptions_Load, which fills them before the form is
            // shown.
            InitializeComponent();
        }

        // Events

        private void frmOptions_Load(object sender, EventArgs e)
        {
            // Copies each stored setting into its control; btnOK_Click writes the same controls
            // back the other way, so a setting added here needs a matching line there.
            cbAskForSubdirs.Checked = Properties.Settings.Default.AskForSubDirs;
            cbRemoveUnlock.Checked = Properties.Settings.Default.RemoveUnlock;
            cbStealth.Checked = Properties.Settings.Default.StealthMode;
            // DoNotRenameFolder values 0, 1 and 2 map to the three radio buttons; any other value
            // checks none of them here.
            if (Properties.Settings.Default.DoNotRenameFolder == 0)
            {
                rbAlwaysRename.Checked = true;
            }
            else if (Properties.Settings.Default.DoNotRenameFolder == 1)
            {
                rbAsk.Checked = true;
            }
            else if (Properties.Settings.Default.DoNotRenameFolder == 2)
            {
                rbNeverRename.Checked = true;
            }

            // Initialize items of the comboboxes
            FillHotkeyComboBox(cbHotkeyToggle);
            FillHotkeyComboBox(cbHotkeyLock);
            FillHotkeyComboBox(cbHotkeyUnlock);

            // The three combo boxes are filled above before their SelectedItem is set below,
            // because a stored key can only be selected once a matching item exists.
            cbHK1Enable.Checked = Properties.Settings.Default.HK1Enable;
            cbHK2Enable.Checked = Properties.Settings.Default.HK2Enable;
            cbHK3Enable.Checked = Properties.Settings.Default.HK3Enable;
            cbHK1Alt.Checked = Properties.Settings.Default.HK1Alt;
            cbHK1Ctrl.Checked = Properties.Settings.Default.HK1Ctrl;
            cbHK1Shift.Checked = Properties.Settings.Default.HK1Shift;
            cbHK1Windows.Checked = Properties.Settings.Default.HK1Win;
            // The stored text must equal one of the item strings, such as "F5" or "A", to be
            // selected; otherwise the empty entry chosen by FillHotkeyComboBox is left in place.
            cbHotkeyToggle.SelectedItem = Properties.Settings.Default.HK1;
            cbHK2Alt.Checked = Properties.Settings.Default.HK2Alt;
            cbHK2Ctrl.Checked = Properties.Settings.Default.HK2Ctrl;
            cbHK2Shift.Checked = Properties.Settings.Default.HK2Shift;
            cbHK2Windows.Checked = Properties.Settings.Default.HK2Win;
            cbHotkeyLock.SelectedItem = Properties.Settings.Default.HK2;
            cbHK3Alt.Checked = Properties.Settings.Default.HK3Alt;
            cbHK3Ctrl.Checked = Properties.Settings.Default.HK3Ctrl;
            cbHK3Shift.Checked = Properties.Settings.Default.HK3Shift;
            cbHK3Windows.Checked = Properties.Settings.Default.HK3Win;
            cbHotkeyUnlock.SelectedItem = Properties.Settings.Default.HK3;

            cbMinToTray.Checked = Properties.Settings.Default.MinimizeToTray;
            cbStartMinimized.Checked = Properties.Settings.Default.StartMinimized;

            // The setting is overwritten with what the registry actually holds, so the checkbox
            // shows the real startup state and btnOK_Click can compare against it.
            Properties.Settings.Default.LockAllOnStartup = IsLockAllOnStartupSet();
            cbLockAllOnStartup.Checked = Properties.Settings.Default.LockAllOnStartup;
            
            // Read from frmEncryptionPassword.AskForPassword, not from the setting, while
            // btnOK_Click stores the choice in Settings.AskForPassword through A.Crypto.Encrypt.
            cbAskForPassword.Checked =
                frmEncryptionPassword.AskForPassword;

            cbShowMessageOnSuccess.Checked = Properties.Settings.Default.ShowMsgOnActionSuccess;
            cbHideLockedFiles.Checked = Properties.Settings.Default.HideLockedFiles;
            cbAskForLockOnExit.Checked = Properties.Settings.Default.AskForLockOnExit;
        }

        // Methods

        private void FillHotkeyComboBox(ComboBox comboBox)
        {
            // Item order is fixed: index 0 is the empty entry, meaning no key, followed by 0–9,
            // A–Z and F1–F12, 49 items in all.
            comboBox.Items.Add(string.Empty);

            for (int digit = 0; digit <= 9; digit++)
            {
                comboBox.Items.Add(digit.ToString());
            }

            char firstLetter = 'A';
            // 'A' converts to 65, so n = 1 gives 65 ('A') and n = 26 gives 65 + 25 = 90 ('Z').
            int firstCode = Convert.ToInt32(firstLetter);
            for (int n = 1; n <= 26; n++)
            {
                int code = firstCode + n - 1;
                char letter = (char)code;
                comboBox.Items.Add(letter.ToString());
            }

            for (int number = 1; number <= 12; number++)
            {
                comboBox.Items.Add("F" + number.ToString());
            }

            comboBox.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Copies every control back into Properties.Settings.Default; the dialog result is set
            // only at the end, after all settings and hotkeys are updated.
            Properties.Settings.Default.AskForSubDirs = cbAskForSubdirs.Checked;
            Properties.Settings.Default.RemoveUnlock = cbRemoveUnlock.Checked;
            // Compared before the assignment below, so the restart notice appears only when the
            // stealth choice actually changes.
            if (Properties.Settings.Default.StealthMode != cbStealth.Checked)
            {
                Holder.ShowMessage(body.RestartRequired);
            }

            Properties.Settings.Default.StealthMode = cbStealth.Checked;
            // If no radio button is checked, none of these branches runs and the stored number
            // stays as it was.
            if (rbAlwaysRename.Checked)
            {
                Properties.Settings.Default.DoNotRenameFolder = 0;
            }
            else if (rbAsk.Checked)
            {
                Properties.Settings.Default.DoNotRenameFolder = 1;
            }
            else if (rbNeverRename.Checked)
            {
                Properties.Settings.Default.DoNotRenameFolder = 2;
            }

            Properties.Settings.Default.MinimizeToTray = cbMinToTray.Checked;
            Properties.Settings.Default.StartMinimized = cbStartMinimized.Checked;
            
            Properties.Settings.Default.HK1Enable = cbHK1Enable.Checked;
            Properties.Settings.Default.HK2Enable = cbHK2Enable.Checked;
            Properties.Settings.Default.HK3Enable = cbHK3Enable.Checked;

            // The setting still holds the registry state read in frmOptions_Load, so the registry
            // changes only on a transition: unchecked to checked adds the startup value, checked
            // to unchecked removes it, and no change leaves it alone.
            if ((Properties.Settings.Default.LockAllOnStartup == false) &&
                (cbLockAllOnStartup.Checked == true))
            {
                SetLockAllOnStartup(true);
            }
            else if (Properties.Settings.Default.LockAllOnStartup == true)
            {
                if (cbLockAllOnStartup.Checked == false)
                {
                    SetLockAllOnStartup(false);
                }
            }

            // Assigned after the registry step so that the comparison above still sees the old
            // state.
            Properties.Settings.Default.LockAllOnStartup = cbLockAllOnStartup.Checked;

            Properties.Settings.Default.HK1Alt = cbHK1Alt.Checked;
            Properties.Settings.Default.HK1Ctrl = cbHK1Ctrl.Checked;
            Properties.Settings.Default.HK1Shift = cbHK1Shift.Checked;
            Properties.Settings.Default.HK1Win = cbHK1Windows.Checked;
            // For a DropDownList combo, Text is the selected item's string, so the empty entry
            // saves an empty string.
            Properties.Settings.Default.HK1 = cbHotkeyToggle.Text;
            Properties.Settings.Default.HK2Alt = cbHK2Alt.Checked;
            Properties.Settings.Default.HK2Ctrl = cbHK2Ctrl.Checked;
            Properties.Settings.Default.HK2Shift = cbHK2Shift.Checked;
            Properties.Settings.Default.HK2Win = cbHK2Windows.Checked;
            Properties.Settings.Default.HK2 = cbHotkeyLock.Text;
            Properties.Settings.Default.HK3Alt = cbHK3Alt.Checked;
            Properties.Settings.Default.HK3Ctrl = cbHK3Ctrl.Checked;
            Properties.Settings.Default.HK3Shift = cbHK3Shift.Checked;
            Properties.Settings.Default.HK3Win = cbHK3Windows.Checked;
            Properties.Settings.Default.HK3 = cbHotkeyUnlock.Text;

            // All hotkey registrations are removed first so that a disabled or changed hotkey does
            // not stay active; only the enabled ones are registered again, after every key and
            // modifier setting has been assigned above.
            frmMain.Instance.hook.HookUnregisterHotKey();
            if (Properties.Settings.Default.HK1Enable)
            {
                frmMain.Instance.RegisterHotKey1();
            }
            if (Properties.Settings.Default.HK2Enable)
            {
                frmMain.Instance.RegisterHotKey2();
            }
            if (Properties.Settings.Default.HK3Enable)
            {
                frmMain.Instance.RegisterHotKey3();
            }

            if (cbAskForPassword.Checked)
            {
                // Both branches store the result of A.Crypto.Encrypt over the current time text
                // followed by a marker, using body.SettingsEncryptionKey; only the on or off
                // marker differs.
                Properties.Settings.Default.AskForPassword = A.Crypto.Encrypt(DateTime.Now.ToString() + body.AskForPasswordOnMarker, body.SettingsEncryptionKey);
            }
            else
            {
                Properties.Settings.Default.AskForPassword = A.Crypto.Encrypt(DateTime.Now.ToString() + body.AskForPasswordOffMarker, body.SettingsEncryptionKey);
            }

            Properties.Settings.Default.ShowMsgOnActionSuccess = cbShowMessageOnSuccess.Checked;
            Properties.Settings.Default.HideLockedFiles = cbHideLockedFiles.Checked;
            Properties.Settings.Default.AskForLockOnExit = cbAskForLockOnExit.Checked;

            // Close form
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Installs the extension file if it is missing, then registers it: first with the tool in
        /// the System folder, then in the alternate folder, then after installing the other-bitness
        /// source. Any launch that fails or is declined shows a message and stops.
        /// </summary>
        private void btnRegisterShellExt_Click(object sender, EventArgs e)
        {
            // If SysExt.dll does not exist yet, then install it
            if (File.Exists(Functions.SysExtPath) == false)
            {
                Process p1 = new Process();
                p1.StartInfo.Verb = body.ElevatedVerb;
                p1.StartInfo.FileName = body.InstallerFileName;
                // The source file matching Functions.Is64Bit is passed to the installer, with
                // Functions.SysExtPath as the target; the arguments are built from prefix, source
                // path, separator, target path and closing quote.
                if (Functions.Is64Bit)
                {
                    p1.StartInfo.Arguments = body.InstallerArgsPrefix + Path.Combine(Application.StartupPath, body.ShellExtSource64) + body.InstallerArgsSeparator + Functions.SysExtPath + body.PathQuote;
                }
                else
                {
                    p1.StartInfo.Arguments = body.InstallerArgsPrefix + Path.Combine(Application.StartupPath, body.ShellExtSource32) + body.InstallerArgsSeparator + Functions.SysExtPath + body.PathQuote;
                }
                if (!TryStart(p1))
                {
                    // Declining the elevation prompt starts nothing.
                    Holder.ShowMessage(body.RegShellExtMsgBoxText);
                    return;
                }
                // Waits so that the file check below sees the installer's result.
                p1.WaitForExit();

                // Check if the DLL now exists. If not, something went wrong
                if (File.Exists(Functions.SysExtPath) == false)
                {
                    Holder.ShowMessage(body.RegShellExtMsgBoxText);
                    return;
                }

            }

            // Kept in a variable because the retry after the other-bitness install reuses the same
            // path.
            string registerTool = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), body.RegisterToolFileName);

            // Register it
            Process p3 = new Process();
            p3.StartInfo.Verb = body.ElevatedVerb;
            p3.StartInfo.FileName = registerTool;
            p3.StartInfo.Arguments = body.RegisterArgsPrefix + Functions.SysExtPath + body.PathQuote;
            if (!TryStart(p3))
            {
                Holder.ShowMessage(body.RegShellExtMsgBoxText2);
                return;
            }
            p3.WaitForExit();

            // Not success? Try the alternate system folder
            if (p3.ExitCode != 0)
            {
                // A nonzero exit code repeats the command with the tool under the System folder
                // path plus AlternateSystemFolderSuffix; exit code 0 instead shows the success
                // text and stops.
                p3 = new Process();
                p3.StartInfo.Verb = body.ElevatedVerb;
                p3.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System) + body.AlternateSystemFolderSuffix, body.RegisterToolFileName);
                p3.StartInfo.Arguments = body.RegisterArgsPrefix + Functions.SysExtPath + body.PathQuote;
                if (!TryStart(p3))
                {
                    Holder.ShowMessage(body.RegShellExtMsgBoxText2);
                    return;
                }
                p3.WaitForExit();
            }
            else
            {
                Holder.ShowMessage(body.RegShellExtMsgBoxText3);
                return;
            }

            // Still not success? Install the other variant and register again
            if (p3.ExitCode != 0)
            {
                // Reached only when both tool locations returned nonzero. Installs the source of
                // the opposite bitness to Functions.SysExtPath and then repeats both registration
                // attempts.
                Process p4 = new Process();
                p4.StartInfo.Verb = body.ElevatedVerb;
                p4.StartInfo.FileName = body.InstallerFileName;
                if (Functions.Is64Bit)
                {
                    p4.StartInfo.Arguments = body.InstallerArgsPrefix + Path.Combine(Application.StartupPath, body.ShellExtSource32) + body.InstallerArgsSeparator + Functions.SysExtPath + body.PathQuote;
                }
                else
                {
                    p4.StartInfo.Arguments = body.InstallerArgsPrefix + Path.Combine(Application.StartupPath, body.ShellExtSource64) + body.InstallerArgsSeparator + Functions.SysExtPath + body.PathQuote;
                }
                if (!TryStart(p4))
                {
                    Holder.ShowMessage(body.RegShellExtMsgBoxText);
                    return;
                }
                // The installer's exit code is not read; the registration attempts below decide
                // which message is shown.
                p4.WaitForExit();

                p3 = new Process();
                p3.StartInfo.Verb = body.ElevatedVerb;
                p3.StartInfo.FileName = registerTool;
                p3.StartInfo.Arguments = body.RegisterArgsPrefix + Functions.SysExtPath + body.PathQuote;
                if (!TryStart(p3))
                {
                    Holder.ShowMessage(body.RegShellExtMsgBoxText2);
                    return;
                }
                p3.WaitForExit();

                if (p3.ExitCode != 0)
                {
                    p3 = new Process();
                    p3.StartInfo.Verb = body.ElevatedVerb;
                    p3.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System) + body.AlternateSystemFolderSuffix, body.RegisterToolFileName);
                    p3.StartInfo.Arguments = body.RegisterArgsPrefix + Functions.SysExtPath + body.PathQuote;
                    if (!TryStart(p3))
                    {
                        Holder.ShowMessage(body.RegShellExtMsgBoxText2);
                        return;
                    }
                    p3.WaitForExit();

                    // If all four registration attempts fail, RegShellExtMsgBoxText2 is shown;
                    // success at either location shows RegShellExtMsgBoxText3.
                    if (p3.ExitCode != 0)
                    {
                        Holder.ShowMessage(body.RegShellExtMsgBoxText2);
                        return;
                    }
                    Holder.ShowMessage(body.RegShellExtMsgBoxText3);
                }
                else
                {
                    Holder.ShowMessage(body.RegShellExtMsgBoxText3);
                    return;
                }
            }
            else
            {
                // The alternate folder succeeded on the first pass.
                Holder.ShowMessage(body.RegShellExtMsgBoxText3);
            }

        }

        /// <summary>
        /// Runs the register tool with the check arguments and, if the exit code is nonzero, runs
        /// it again from the alternate system folder. No message is shown here, whether a launch
        /// fails or succeeds.
        /// </summary>
        private void btnCheckShellExt_Click(object sender, EventArgs e)
        {
            string registerTool = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), body.RegisterToolFileName);

            // Check if exists
            Process p2 = new Process();
            p2.StartInfo.Verb = body.ElevatedVerb;
            p2.StartInfo.FileName = registerTool;
            p2.StartInfo.Arguments = body.CheckArgsPrefix + Functions.SysExtPath + body.PathQuote;
            if (!TryStart(p2))
            {
                return;
            }
            p2.WaitForExit();

            // Not success? Try the alternate system folder
            if (p2.ExitCode != 0)
            {
                p2 = new Process();
                p2.StartInfo.Verb = body.ElevatedVerb;
                p2.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System) + body.AlternateSystemFolderSuffix, body.RegisterToolFileName);
                p2.StartInfo.Arguments = body.CheckArgsPrefix + Functions.SysExtPath + body.PathQuote;
                if (!TryStart(p2))
                {
                    return;
                }
                p2.WaitForExit();
            }
        }

        /// <summary>
        /// Starts the process; false when it cannot start, as when the elevation prompt is declined.
        /// </summary>
        private static bool TryStart(Process process)
        {
            try
            {
                // Process.Start also returns false when no new process was started, and callers
                // treat that the same as a failed launch.
                return process.Start();
            }
            catch (Win32Exception)
            {
                // Process.Start throws Win32Exception when the file cannot be launched, including
                // a declined elevation prompt; returning false keeps it from escaping the click
                // handlers.
                return false;
            }
        }

        /// <summary>
        /// Any existing value is removed before it is optionally written again, so enabling
        /// replaces the value rather than adding one, and disabling leaves no value. The command is
        /// a quote, Application.StartupPath and body.LockAllCommandSuffix.
        /// </summary>
        private void SetLockAllOnStartup(bool enable)
        {
            // Unhook first
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.OpenSubKey(body.StartupRunKeyPath, true);
            if (rk.GetValue(body.LockAllValueName) != null)
            {
                rk.DeleteValue(body.LockAllValueName);
            }

            // Auto-lock next time
            if (enable)
            {
                rk.SetValue(body.LockAllValueName, body.PathQuote + Application.StartupPath + body.LockAllCommandSuffix);
            }

            rk.Close();
        }

        /// <summary>
        /// Returns true when the value exists under body.StartupRunKeyPath in the current user's
        /// hive, whatever it contains; the key is opened read-only.
        /// </summary>
        private bool IsLockAllOnStartupSet()
        {
            // Check hook
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.OpenSubKey(body.StartupRunKeyPath, false);
            if (rk.GetValue(body.LockAllValueName) != null)
            {
                rk.Close();
                return true;
            }
            else
            {
                rk.Close();
                return false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer already sets btnCancel's DialogResult to Cancel; setting it here too
            // closes the modal form without writing any setting.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

    }
}
