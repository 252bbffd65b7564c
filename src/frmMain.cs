/*
 * Part of the main form: it turns three sets of saved hotkey settings into global hotkeys, decodes
 * hotkey window messages into KeyPressed events, and acts on requests coming from Windows
 * Explorer. Each RegisterHotKeyN method writes a modifier, key and registered flag for its slot,
 * and hook_KeyPressed later reads those same fields to decide which action a press triggers. Slot
 * one shows or minimizes the window, slot two clears the search and locks, and slot three clears
 * the search and unlocks. The two worker methods pick every row of MyDocs.LockTable whose Lock
 * column is true and either hand them to the bwLock background worker or unlock them directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Resources;
using QuickFileLocker.Properties;

namespace QuickFileLocker
{
    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Builds the slot-one modifier mask from the four HK1 flags, maps the HK1 text to a key
        /// and registers the pair through hook. It returns true both after registering and when
        /// nothing is configured; it returns false only when an exception is thrown. For example,
        /// HK1Ctrl and HK1Alt set with HK1 "F5" registers Alt|Control with Keys.F5.
        /// </summary>
        public bool RegisterHotKey1()
        {
            try
            {
                // Starting from None matters because the field keeps its value between calls, so
                // flags from an earlier registration would otherwise be OR-ed into the new mask.
                hotKey1Modifier = QuickFileLocker.ModifierKeys.None;
                if (Settings.Default.HK1Alt)
                {
                    hotKey1Modifier = hotKey1Modifier | QuickFileLocker.ModifierKeys.Alt;
                }
                if (Settings.Default.HK1Shift)
                {
                    hotKey1Modifier = hotKey1Modifier | QuickFileLocker.ModifierKeys.Shift;
                }
                if (Settings.Default.HK1Ctrl)
                {
                    hotKey1Modifier = hotKey1Modifier | QuickFileLocker.ModifierKeys.Control;
                }
                if (Settings.Default.HK1Win)
                {
                    hotKey1Modifier = hotKey1Modifier | QuickFileLocker.ModifierKeys.Win;
                }
                // Registration happens when there is key text or at least one modifier. With only
                // modifiers set and HK1 empty, the key stays Keys.None. With everything empty,
                // nothing is registered and the slot fields keep whatever they held before.
                if ((Settings.Default.HK1 != "") || Settings.Default.HK1Alt || Settings.Default.HK1Ctrl || Settings.Default.HK1Shift || Settings.Default.HK1Win)
                {
                    System.Windows.Forms.Keys HK1keyw = System.Windows.Forms.Keys.None;

                    // Names are matched exactly and case-sensitively against F1 to F12 and NumPad0
                    // to NumPad9. Any other non-empty text falls through to the single-character
                    // conversion below, which uses only its first character.
                    if (Settings.Default.HK1 == "F1") HK1keyw = System.Windows.Forms.Keys.F1;
                    else if (Settings.Default.HK1 == "F2") HK1keyw = System.Windows.Forms.Keys.F2;
                    else if (Settings.Default.HK1 == "F3") HK1keyw = System.Windows.Forms.Keys.F3;
                    else if (Settings.Default.HK1 == "F4") HK1keyw = System.Windows.Forms.Keys.F4;
                    else if (Settings.Default.HK1 == "F5") HK1keyw = System.Windows.Forms.Keys.F5;
                    else if (Settings.Default.HK1 == "F6") HK1keyw = System.Windows.Forms.Keys.F6;
                    else if (Settings.Default.HK1 == "F7") HK1keyw = System.Windows.Forms.Keys.F7;
                    else if (Settings.Default.HK1 == "F8") HK1keyw = System.Windows.Forms.Keys.F8;
                    else if (Settings.Default.HK1 == "F9") HK1keyw = System.Windows.Forms.Keys.F9;
                    else if (Settings.Default.HK1 == "F10") HK1keyw = System.Windows.Forms.Keys.F10;
                    else if (Settings.Default.HK1 == "F11") HK1keyw = System.Windows.Forms.Keys.F11;
                    else if (Settings.Default.HK1 == "F12") HK1keyw = System.Windows.Forms.Keys.F12;
                    else if (Settings.Default.HK1 == "NumPad0") HK1keyw = System.Windows.Forms.Keys.NumPad0;
                    else if (Settings.Default.HK1 == "NumPad1") HK1keyw = System.Windows.Forms.Keys.NumPad1;
                    else if (Settings.Default.HK1 == "NumPad2") HK1keyw = System.Windows.Forms.Keys.NumPad2;
                    else if (Settings.Default.HK1 == "NumPad3") HK1keyw = System.Windows.Forms.Keys.NumPad3;
                    else if (Settings.Default.HK1 == "NumPad4") HK1keyw = System.Windows.Forms.Keys.NumPad4;
                    else if (Settings.Default.HK1 == "NumPad5") HK1keyw = System.Windows.Forms.Keys.NumPad5;
                    else if (Settings.Default.HK1 == "NumPad6") HK1keyw = System.Windows.Forms.Keys.NumPad6;
                    else if (Settings.Default.HK1 == "NumPad7") HK1keyw = System.Windows.Forms.Keys.NumPad7;
                    else if (Settings.Default.HK1 == "NumPad8") HK1keyw = System.Windows.Forms.Keys.NumPad8;
                    else if (Settings.Default.HK1 == "NumPad9") HK1keyw = System.Windows.Forms.Keys.NumPad9;
                    else if (Settings.Default.HK1 != "")
                    {
                        //HotKeys support only VirtualKey-enums.
                        char c = Settings.Default.HK1.ToCharArray()[0];
                        // The cast keeps only the low eight bits of the character. An uppercase
                        // letter or digit maps directly because Keys uses the same codes: 'A' is
                        // 65, which is Keys.A, and '5' is 53, which is Keys.D5.
                        byte b = (byte)c;
                        HK1keyw = (System.Windows.Forms.Keys)b;
                    }
                    // Registered Hotkey
                    hook.RegisterHotKey(hotKey1Modifier, HK1keyw);
                    // The key and flag are stored only after hook.RegisterHotKey returns, so if
                    // that call throws, the slot fields keep their previous values and the catch
                    // reports the failure.
                    hotKey1Key = HK1keyw;
                    hotKey1Registered = true;
                }
                return true;
            }
            catch
            {
                // Any exception in the block ends up here, including one from reading settings or
                // from the hook. The user sees a message and the caller gets false.
                Holder.ShowMessage("Register HotKey failed !!");
                return false;
            }
        }

        /// <summary>
        /// Performs the same procedure for slot two using the HK2 settings; a press matching this
        /// slot runs the lock sequence in hook_KeyPressed.
        /// </summary>
        public bool RegisterHotKey2()
        {
            try
            {
                hotKey2Modifier = QuickFileLocker.ModifierKeys.None;
                if (Settings.Default.HK2Alt)
                {
                    hotKey2Modifier = hotKey2Modifier | QuickFileLocker.ModifierKeys.Alt;
                }
                if (Settings.Default.HK2Shift)
                {
                    hotKey2Modifier = hotKey2Modifier | QuickFileLocker.ModifierKeys.Shift;
                }
                if (Settings.Default.HK2Ctrl)
                {
                    hotKey2Modifier = hotKey2Modifier | QuickFileLocker.ModifierKeys.Control;
                }
                if (Settings.Default.HK2Win)
                {
                    hotKey2Modifier = hotKey2Modifier | QuickFileLocker.ModifierKeys.Win;
                }
                if ((Settings.Default.HK2 != "") || Settings.Default.HK2Alt || Settings.Default.HK2Ctrl || Settings.Default.HK2Shift || Settings.Default.HK2Win)
                {
                    System.Windows.Forms.Keys HK2keyw = System.Windows.Forms.Keys.None;

                    if (Settings.Default.HK2 == "F1") HK2keyw = System.Windows.Forms.Keys.F1;
                    else if (Settings.Default.HK2 == "F2") HK2keyw = System.Windows.Forms.Keys.F2;
                    else if (Settings.Default.HK2 == "F3") HK2keyw = System.Windows.Forms.Keys.F3;
                    else if (Settings.Default.HK2 == "F4") HK2keyw = System.Windows.Forms.Keys.F4;
                    else if (Settings.Default.HK2 == "F5") HK2keyw = System.Windows.Forms.Keys.F5;
                    else if (Settings.Default.HK2 == "F6") HK2keyw = System.Windows.Forms.Keys.F6;
                    else if (Settings.Default.HK2 == "F7") HK2keyw = System.Windows.Forms.Keys.F7;
                    else if (Settings.Default.HK2 == "F8") HK2keyw = System.Windows.Forms.Keys.F8;
                    else if (Settings.Default.HK2 == "F9") HK2keyw = System.Windows.Forms.Keys.F9;
                    else if (Settings.Default.HK2 == "F10") HK2keyw = System.Windows.Forms.Keys.F10;
                    else if (Settings.Default.HK2 == "F11") HK2keyw = System.Windows.Forms.Keys.F11;
                    else if (Settings.Default.HK2 == "F12") HK2keyw = System.Windows.Forms.Keys.F12;
                    else if (Settings.Default.HK2 == "NumPad0") HK2keyw = System.Windows.Forms.Keys.NumPad0;
                    else if (Settings.Default.HK2 == "NumPad1") HK2keyw = System.Windows.Forms.Keys.NumPad1;
                    else if (Settings.Default.HK2 == "NumPad2") HK2keyw = System.Windows.Forms.Keys.NumPad2;
                    else if (Settings.Default.HK2 == "NumPad3") HK2keyw = System.Windows.Forms.Keys.NumPad3;
                    else if (Settings.Default.HK2 == "NumPad4") HK2keyw = System.Windows.Forms.Keys.NumPad4;
                    else if (Settings.Default.HK2 == "NumPad5") HK2keyw = System.Windows.Forms.Keys.NumPad5;
                    else if (Settings.Default.HK2 == "NumPad6") HK2keyw = System.Windows.Forms.Keys.NumPad6;
                    else if (Settings.Default.HK2 == "NumPad7") HK2keyw = System.Windows.Forms.Keys.NumPad7;
                    else if (Settings.Default.HK2 == "NumPad8") HK2keyw = System.Windows.Forms.Keys.NumPad8;
                    else if (Settings.Default.HK2 == "NumPad9") HK2keyw = System.Windows.Forms.Keys.NumPad9;
                    else if (Settings.Default.HK2 != "")
                    {
                        //HotKeys support only VirtualKey-enums, so convert char-values to virtual key values.
                        char c = Settings.Default.HK2.ToCharArray()[0];
                        byte b = (byte)c;
                        HK2keyw = (System.Windows.Forms.Keys)b;
                    }
                    // Registered Hotkey
                    hook.RegisterHotKey(hotKey2Modifier, HK2keyw);
                    hotKey2Key = HK2keyw;
                    hotKey2Registered = true;
                }
                return true;
            }
            catch
            {
                Holder.ShowMessage("Register HotKey failed !!");
                return false;
            }
        }

        /// <summary>
        /// Performs the same procedure for slot three using the HK3 settings; a press matching this
        /// slot runs the unlock sequence in hook_KeyPressed.
        /// </summary>
        public bool RegisterHotKey3()
        {
            try
            {
                hotKey3Modifier = QuickFileLocker.ModifierKeys.None;
                if (Settings.Default.HK3Alt)
                {
                    hotKey3Modifier = hotKey3Modifier | QuickFileLocker.ModifierKeys.Alt;
                }
                if (Settings.Default.HK3Shift)
                {
                    hotKey3Modifier = hotKey3Modifier | QuickFileLocker.ModifierKeys.Shift;
                }
                if (Settings.Default.HK3Ctrl)
                {
                    hotKey3Modifier = hotKey3Modifier | QuickFileLocker.ModifierKeys.Control;
                }
                if (Settings.Default.HK3Win)
                {
                    hotKey3Modifier = hotKey3Modifier | QuickFileLocker.ModifierKeys.Win;
                }
                if ((Settings.Default.HK3 != "") || Settings.Default.HK3Alt || Settings.Default.HK3Ctrl || Settings.Default.HK3Shift || Settings.Default.HK3Win)
                {
                    System.Windows.Forms.Keys HK3keyw = System.Windows.Forms.Keys.None;

                    if (Settings.Default.HK3 == "F1") HK3keyw = System.Windows.Forms.Keys.F1;
                    else if (Settings.Default.HK3 == "F2") HK3keyw = System.Windows.Forms.Keys.F2;
                    else if (Settings.Default.HK3 == "F3") HK3keyw = System.Windows.Forms.Keys.F3;
                    else if (Settings.Default.HK3 == "F4") HK3keyw = System.Windows.Forms.Keys.F4;
                    else if (Settings.Default.HK3 == "F5") HK3keyw = System.Windows.Forms.Keys.F5;
                    else if (Settings.Default.HK3 == "F6") HK3keyw = System.Windows.Forms.Keys.F6;
                    else if (Settings.Default.HK3 == "F7") HK3keyw = System.Windows.Forms.Keys.F7;
                    else if (Settings.Default.HK3 == "F8") HK3keyw = System.Windows.Forms.Keys.F8;
                    else if (Settings.Default.HK3 == "F9") HK3keyw = System.Windows.Forms.Keys.F9;
                    else if (Settings.Default.HK3 == "F10") HK3keyw = System.Windows.Forms.Keys.F10;
                    else if (Settings.Default.HK3 == "F11") HK3keyw = System.Windows.Forms.Keys.F11;
                    else if (Settings.Default.HK3 == "F12") HK3keyw = System.Windows.Forms.Keys.F12;
                    else if (Settings.Default.HK3 == "NumPad0") HK3keyw = System.Windows.Forms.Keys.NumPad0;
                    else if (Settings.Default.HK3 == "NumPad1") HK3keyw = System.Windows.Forms.Keys.NumPad1;
                    else if (Settings.Default.HK3 == "NumPad2") HK3keyw = System.Windows.Forms.Keys.NumPad2;
                    else if (Settings.Default.HK3 == "NumPad3") HK3keyw = System.Windows.Forms.Keys.NumPad3;
                    else if (Settings.Default.HK3 == "NumPad4") HK3keyw = System.Windows.Forms.Keys.NumPad4;
                    else if (Settings.Default.HK3 == "NumPad5") HK3keyw = System.Windows.Forms.Keys.NumPad5;
                    else if (Settings.Default.HK3 == "NumPad6") HK3keyw = System.Windows.Forms.Keys.NumPad6;
                    else if (Settings.Default.HK3 == "NumPad7") HK3keyw = System.Windows.Forms.Keys.NumPad7;
                    else if (Settings.Default.HK3 == "NumPad8") HK3keyw = System.Windows.Forms.Keys.NumPad8;
                    else if (Settings.Default.HK3 == "NumPad9") HK3keyw = System.Windows.Forms.Keys.NumPad9;
                    else if (Settings.Default.HK3 != "")
                    {
                        //HotKeys support only VirtualKey-enums, so convert char-values to virtual key values.
                        char c = Settings.Default.HK3.ToCharArray()[0];
                        byte b = (byte)c;
                        HK3keyw = (System.Windows.Forms.Keys)b;
                    }
                    // Registered Hotkey
                    hook.RegisterHotKey(hotKey3Modifier, HK3keyw);
                    hotKey3Key = HK3keyw;
                    hotKey3Registered = true;
                }
                return true;
            }
            catch
            {
                Holder.ShowMessage("Register HotKey failed !!");
                return false;
            }
        }

        /// <summary>
        /// Checks the slots in order one, two, three, and the first matching slot returns. The
        /// modifier must equal the stored mask exactly, so pressing an extra modifier key does not
        /// match. A slot is also skipped until its registered flag is set. The non-short-circuit
        /// &amp; gives the same result as &amp;&amp; here because both operands are plain booleans.
        /// </summary>
        public void hook_KeyPressed(object sender, KeyPressedEventArgs e)
        {
            if (e.Modifier == hotKey1Modifier)
            {
                if (e.Key == hotKey1Key & hotKey1Registered)
                {
                    // Compares the current foreground window with this form's handle so the hotkey
                    // toggles: it minimizes when the form is visible and in front, and brings it
                    // forward otherwise.
                    IntPtr hwnd = Utils.GetCurrentWindowHandle();
                    if (Visible && hwnd == Handle)
                    {
                        WindowState = FormWindowState.Minimized;
                    }
                    else
                    {
                        if (Settings.Default.MinimizeToTray)
                        {
                            // Reuses the tray menu's show handler with null arguments when the
                            // window lives in the tray, instead of only restoring the window
                            // state.
                            tsmiShow_Click(null, null);
                        }
                        else
                        {
                            WindowState = FormWindowState.Normal;
                            // Both calls are made after restoring the state so the restored window
                            // also ends up in front of other windows.
                            Utils.SetForegroundWindow(Handle);
                            Utils.BringWindowToTop(Handle);
                        }
                    }
                    return;
                }
            }
            if (e.Modifier == hotKey2Modifier)
            {
                if (e.Key == hotKey2Key & hotKey2Registered)
                {
                    // Clears the search box and runs its TextChanged handler and a refresh first,
                    // so the lock handler runs against the list as it stands after the filter is
                    // cleared.
                    txtSearch.Text = "";
                    txtSearch_TextChanged(null, null);
                    btnRefresh_Click(null, null);
                    btnLockFile_Click(null, null);
                    return;
                }
            }
            if (e.Modifier == hotKey3Modifier)
            {
                if (e.Key == hotKey3Key & hotKey3Registered)
                {
                    // Uses the same clear-and-refresh sequence as slot two, but then runs the
                    // unlock handler instead of the lock handler.
                    txtSearch.Text = "";
                    txtSearch_TextChanged(null, null);
                    btnRefresh_Click(null, null);
                    btnUnlockFile_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Turns each WM_HOTKEY message into a KeyPressed event, and passes every message, hotkey
        /// or not, on to the base class.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                // For a hotkey message, the high word of LParam holds the virtual key and the low
                // word holds the modifier bits. For example, 0x00740003 gives key 0x74 (Keys.F5)
                // and modifier bits 0x0003.
                Keys key = (Keys)(((int)m.LParam >> 16) & 0xFFFF);
                ModifierKeys modifier = (ModifierKeys)(uint)((int)m.LParam & 0xFFFF);
                // The event is raised only when it has subscribers, so a hotkey arriving before
                // anything is attached is simply ignored.
                if (KeyPressed != null)
                {
                    KeyPressedEventArgs e = new KeyPressedEventArgs(modifier, key);
                    KeyPressed(this, e);
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Only the first element of filePaths is read, so the array must hold at least one entry
        /// or the indexing throws.
        /// </summary>
        private void HandleExplorerRequest(string[] filePaths)
        {
            // "Exit" acts as a command rather than a path: the list is refreshed, the unlock
            // handler runs, and then the application exits.
            if (filePaths[0] == "Exit")
            {
                btnRefresh_Click(null, null);
                btnUnlockFile_Click(null, null);
                Application.Exit();
                return;
            }

            // Only the OpenFolder action is handled here; for any other Explorer action this
            // method does nothing after the Exit check.
            if (LockHelper.LockActionFromWindowsExplorer == LockHelper.LockActionShellExt.OpenFolder)
            {
                string folder = "";
                // An existing file is replaced by its parent directory. Anything else, including a
                // path that does not exist, is used as given.
                if (File.Exists(filePaths[0]))//It's a file
                {
                    folder = Path.GetDirectoryName(filePaths[0]);
                }
                else//It's a folder
                {
                    folder = filePaths[0];
                }
                // The folder becomes the search filter, the filter and refresh handlers run, and
                // the form is shown so the matching entries are visible.
                txtSearch.Text = folder;
                txtSearch_TextChanged(null, null);
                btnRefresh_Click(null, null);
                Show();
            }
        }
        /// <summary>
        /// Collects every LockTable row with Lock set to true and hands them to the bwLock worker.
        /// It then pumps the message loop until the worker finishes, so the call does not return
        /// early but the UI keeps processing messages. When no row is marked, it appends a
        /// translated note to LockHelper.ErrorMsg and returns without starting the worker.
        /// </summary>
        private void bwLock_DoWork(frmProgress SP)
        {
            System.Data.DataRow[] rows = MyDocs.LockTable.Select("Lock = True");
            if (rows.Length == 0)
            {
                LockHelper.ErrorMsg += Localization.Translate("Nothing todo");
                return;
            }
            // The rows are copied into a List because that list is what the worker receives as its
            // argument.
            List<System.Data.DataRow> passRows = new List<System.Data.DataRow>();
            for (int r = 0; r < rows.Length; r++)
            {
                passRows.Add(rows[r]);
            }
            // The progress bar's range is set to one step per selected row before work starts.
            SP.progressBar1.Maximum = passRows.Count;
            // BackgroundWorker.RunWorkerAsync throws if the worker is already busy, so this must
            // not be reached while a previous lock run is still going.
            bwLock.RunWorkerAsync(passRows);
            while (bwLock.IsBusy)
                Application.DoEvents();
        }

        /// <summary>
        /// Selects the same rows as the lock path but unlocks them synchronously through
        /// LockHelper.UnlockFiles on the calling thread. Afterwards it clears the Lock flag on each
        /// selected row and refreshes the grid. The empty case adds the same translated note as the
        /// lock path.
        /// </summary>
        private void bwUnlock_DoWork(frmProgress SP)
        {
            System.Data.DataRow[] rows = MyDocs.LockTable.Select("Lock = True");
            if (rows.Length == 0)
            {
                LockHelper.ErrorMsg += Localization.Translate("Nothing todo");
                return;
            }
            List<System.Data.DataRow> passRows = new List<System.Data.DataRow>();
            for (int r = 0; r < rows.Length; r++)
            {
                passRows.Add(rows[r]);
            }
            SP.progressBar1.Maximum = passRows.Count;
            LockHelper LockHelp = new LockHelper();
            bool success = LockHelp.UnlockFiles(passRows);
            // The flag is cleared on every selected row after the UnlockFiles call, whatever that
            // call returned. AcceptChanges then commits the table so the rows no longer show as
            // modified.
            for (int r = 0; r < rows.Length; r++)
            {
                rows[r].BeginEdit();
                rows[r]["Lock"] = false;
                MyDocs.LockTable.AcceptChanges();
                rows[r].EndEdit();
            }
            // The grid is redrawn through Instance so it shows the cleared Lock values.
            Instance.dgFiles.Refresh();
        }
    }
}
