/*
 * Tests the main window's global hotkeys: they are set in the options dialog or in the settings,
 * and WM_HOTKEY messages are fed straight to the window's WndProc, so no real key presses are
 * needed. Hotkey one toggles the window between minimized and shown, hotkey two locks the ticked
 * files and hotkey three unlocks them. Each test unregisters the hotkeys in a finally block,
 * because a registration left behind would make the same key count as taken in the next test.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class HotkeyTests
    {
        /// <summary>
        /// Sends WM_HOTKEY with the given modifiers and key to the main window.
        /// </summary>
        private static void Press(frmMain main, ModifierKeys modifiers, Keys key)
        {
            // lParam packs the key code into the high word and the modifier flags into the low
            // word, the layout WM_HOTKEY uses; wParam stays zero.
            Message message = Message.Create(main.Handle, 0x0312, IntPtr.Zero, new IntPtr(((int)key << 16) | (int)modifiers));
            Ui.Call(main, "WndProc", message);
        }

        /// <summary>
        /// Enables the three hotkeys in the options dialog and clicks its OK.
        /// </summary>
        private static void EnableHotkeys(frmMain main)
        {
            // This answer runs on the options dialog once it shows modally. It ticks and fills the
            // three hotkeys, Ctrl+F8, Ctrl+Alt+L and Ctrl+Alt+U, then confirms with OK.
            using (new Dialogs(form =>
            {
                Ui.Get<CheckBox>(form, "cbHK1Enable").Checked = true;
                Ui.Get<CheckBox>(form, "cbHK1Ctrl").Checked = true;
                Ui.Get<ComboBox>(form, "cbHotkeyToggle").SelectedItem = "F8";
                Ui.Get<CheckBox>(form, "cbHK2Enable").Checked = true;
                Ui.Get<CheckBox>(form, "cbHK2Ctrl").Checked = true;
                Ui.Get<CheckBox>(form, "cbHK2Alt").Checked = true;
                Ui.Get<ComboBox>(form, "cbHotkeyLock").SelectedItem = "L";
                Ui.Get<CheckBox>(form, "cbHK3Enable").Checked = true;
                Ui.Get<CheckBox>(form, "cbHK3Ctrl").Checked = true;
                Ui.Get<CheckBox>(form, "cbHK3Alt").Checked = true;
                Ui.Get<ComboBox>(form, "cbHotkeyUnlock").SelectedItem = "U";
                Ui.Get<Button>(form, "btnOK").PerformClick();
            }))
            {
                // Clicking the options item blocks in the modal dialog until the answer above has
                // clicked OK.
                Ui.ClickItem(main, "mnuOptions");
            }
        }

        [Fact]
        public void HotkeyOneHidesAndBringsBackTheWindow()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                EnableHotkeys(main);
                try
                {
                    // Two presses in turn: the first minimizes the shown window and the second
                    // brings it back to normal.
                    foreach (FormWindowState state in new[] { FormWindowState.Minimized, FormWindowState.Normal })
                    {
                        // The window manager gives the focus back to the window it shows.
                        Ui.Pump(() => main.WindowState == FormWindowState.Minimized || Form.ActiveForm == main);
                        Press(main, ModifierKeys.Control, Keys.F8);
                        Ui.Pump(() => main.WindowState == state);
                        Assert.Equal(state, main.WindowState);
                    }
                    using (Form other = new Form())
                    {
                        // With another window in front, the main window is brought forward first.
                        Ui.Pump(() => Form.ActiveForm == main);
                        other.Show();
                        Ui.Pump(() => Form.ActiveForm == other);
                        Press(main, ModifierKeys.Control, Keys.F8);
                        // With another window in front, one press only raises the main window
                        // without minimizing it; the next press then minimizes it.
                        Ui.Pump(() => Utils.GetCurrentWindowHandle() == main.Handle);
                        Assert.Equal(main.Handle, Utils.GetCurrentWindowHandle());
                        Press(main, ModifierKeys.Control, Keys.F8);
                        Ui.Pump(() => main.WindowState == FormWindowState.Minimized);
                        Assert.Equal(FormWindowState.Minimized, main.WindowState);
                    }
                    // An extra Shift or a different key matches no registered hotkey, so after
                    // half a second of pumping the window must still be minimized.
                    Press(main, ModifierKeys.Control | ModifierKeys.Shift, Keys.F8);
                    Press(main, ModifierKeys.Control, Keys.F9);
                    Ui.Pump(() => false, 500);
                    Assert.Equal(FormWindowState.Minimized, main.WindowState);
                }
                finally
                {
                    // The hotkeys are unregistered even when an assertion fails, so the next test
                    // can register the same keys.
                    main.hook.HookUnregisterHotKey();
                }
            });
        }

        [Fact]
        public void HotkeysTwoAndThreeLockAndUnlockTheTickedFiles()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("a.txt")[0];
                string path = row["ID"].ToString();
                frmMain main = Ui.OpenMain();
                EnableHotkeys(main);
                try
                {
                    using (Dialogs dialogs = new Dialogs())
                    {
                        // The test relies on WndProc handling the message before Press returns, so
                        // the lock has finished and the file is gone from its path right away.
                        Press(main, ModifierKeys.Control | ModifierKeys.Alt, Keys.L);
                        Assert.True((bool)row["IsLocked"]);
                        Assert.False(File.Exists(path));
                        Press(main, ModifierKeys.Control | ModifierKeys.Alt, Keys.U);
                        Assert.False((bool)row["IsLocked"]);
                        // Each action reports its result in one dialog, which is answered OK.
                        Assert.Equal(new[] { "The operation completed successfully.", "The operation completed successfully." }, dialogs.Texts);
                    }
                    // The unlocked file is back with its original content.
                    Assert.Equal("content of a.txt", File.ReadAllText(path));
                }
                finally
                {
                    main.hook.HookUnregisterHotKey();
                }
            });
        }

        [Fact]
        public void EmptyHotkeyRegistersNothingAKeypadDigitIsItsOwnKeyAndATakenOneIsReported()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                try
                {
                    // The window is minimized first, so a press that toggled it would show as a
                    // change of state.
                    Ui.Minimize(main);
                    // Registering with the reset settings succeeds, and a press with no key and no
                    // modifiers then does nothing.
                    Assert.True(main.RegisterHotKey1());
                    Press(main, ModifierKeys.None, Keys.None);
                    Ui.Pump(() => false, 500);
                    Assert.Equal(FormWindowState.Minimized, main.WindowState);
                    // A keypad digit is a key of its own, apart from the digit above the letters.
                    Ui.Settings["HK1"] = "NumPad5";
                    Ui.Settings["HK2"] = "5";
                    using (Dialogs dialogs = new Dialogs())
                    {
                        // Both register with no error dialog, so NumPad5 and 5 count as different
                        // keys.
                        Assert.True(main.RegisterHotKey1());
                        Assert.True(main.RegisterHotKey2());
                        Assert.Empty(dialogs.Texts);
                    }
                    Ui.Settings["HK1"] = "Q";
                    Ui.Settings["HK2"] = "Q";
                    // The first registration of Q takes the key; the second registration of Q
                    // fails and shows the error.
                    Assert.True(main.RegisterHotKey1());
                    using (Dialogs dialogs = new Dialogs())
                    {
                        Assert.False(main.RegisterHotKey2());
                        Assert.Equal(new[] { "Register HotKey failed !!" }, dialogs.Texts);
                    }
                }
                finally
                {
                    main.hook.HookUnregisterHotKey();
                }
            });
        }
    }
}
