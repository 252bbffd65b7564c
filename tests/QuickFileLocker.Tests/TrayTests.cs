/*
 * Checks that, with the MinimizeToTray setting on, minimizing the main form hides it and shows the
 * tray icon, and that both the tray icon's double-click handler and the tsmiShow menu item restore
 * the form in the Normal state.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class TrayTests
    {
        [Fact]
        public void MinimizingHidesToTheTrayAndBothWaysBackRestore()
        {
            Ui.Run(() =>
            {
                // Set before the form is opened and minimized, because the hide-to-tray assertions
                // below depend on it.
                Ui.Settings["MinimizeToTray"] = true;
                frmMain main = Ui.OpenMain();
                NotifyIcon tray = Ui.Get<NotifyIcon>(main, "notifyIcon1");
                Ui.Minimize(main);
                Assert.False(main.Visible);
                Assert.True(tray.Visible);
                // Calls the handler directly by name instead of simulating a real mouse
                // double-click on the tray icon.
                Ui.Call(main, "notifyIcon1_DoubleClick", tray, EventArgs.Empty);
                // The visibility and state assertions run only after Pump is given the
                // Normal-state condition.
                Ui.Pump(() => main.WindowState == FormWindowState.Normal);
                Assert.True(main.Visible);
                Assert.False(tray.Visible);
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                // The second round checks the menu-item path, starting from the same minimized
                // state.
                Ui.Minimize(main);
                Ui.ClickItem(main, "tsmiShow");
                Ui.Pump(() => main.WindowState == FormWindowState.Normal);
                Assert.True(main.Visible);
                Assert.Equal(FormWindowState.Normal, main.WindowState);
            });
        }
    }
}
