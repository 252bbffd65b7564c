/*
 * Checks the password forms in three cases: setting a password when the stored one is a value that
 * makes startup ask for a new one, changing it from the main menu, and refusing a wrong old
 * password or a mismatching confirmation. FillPassword builds a Dialogs answer that fills the
 * three password boxes and clicks cmdOK, and the same action can be applied to a form shown
 * directly. Stored values are checked with SecurityUtilities: md5 with the QuickFileLocker salt
 * gives the fast form, and VerifyPassword checks the salted form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using QuickFileLocker.lib;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class PasswordTests
    {
        private static Action<Form> FillPassword(string oldPassword, string newPassword, string confirm)
        {
            return form =>
            {
                Ui.Get<TextBox>(form, "txtOldPassword").Text = oldPassword;
                Ui.Get<TextBox>(form, "txtNewPassword").Text = newPassword;
                Ui.Get<TextBox>(form, "txtConfirmNewPassword").Text = confirm;
                Ui.Get<Button>(form, "cmdOK").PerformClick();
            };
        }

        [Fact]
        public void MovedInstallAsksForANewPasswordAndStopsAtTheHiddenListLoad()
        {
            Ui.Run(() =>
            {
                Ui.Settings["Password"] = "KeinPasswortVerwenden";
                string tabOrder = null;
                Exception stopped = null;
                // Records the exception that reaches Application.ThreadException. After the
                // password is set, startup is expected to stop with a TypeInitializationException,
                // which ends the wait below.
                ThreadExceptionEventHandler handler = (s, e) => stopped = e.Exception;
                Application.ThreadException += handler;
                try
                {
                    // Cancelling the new password quits before the list is loaded.
                    using (new Dialogs(Dialogs.Reply(DialogResult.OK), Dialogs.Reply(DialogResult.Cancel)))
                    {
                        // The first reply confirms the notice and the second cancels the
                        // new-password form, so the main form is disposed and no exception is
                        // raised.
                        frmMain cancelled = new frmMain(new string[0]);
                        cancelled.Show();
                        Ui.Pump(() => cancelled.IsDisposed);
                        Ui.Pump(() => false, 300);
                        Assert.True(cancelled.IsDisposed);
                        Assert.Null(stopped);
                    }
                    // A quit message that Application.Exit may leave ends this modal loop at once.
                    using (new Dialogs())
                    using (Form quit = new Form())
                    {
                        quit.ShowDialog();
                    }
                    // The first answer confirms the notice. The second records which control has
                    // focus and the next one in tab order, then sets secret.
                    using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.OK), form =>
                    {
                        tabOrder = form.ActiveControl.Name + " " + form.GetNextControl(form.ActiveControl, true).Name;
                        FillPassword("", "secret", "secret")(form);
                    }))
                    {
                        frmMain main = new frmMain(new string[0]);
                        main.Show();
                        Ui.Pump(() => stopped != null);
                        Assert.Equal(new[] { "QuickFileLocker wurde auf einen neuen Rechner übertragen.\r\nBitte legen Sie ein eigenes Passwort fest.", Application.ProductName + " - Please set a password", "Password set successfully." }, dialogs.Texts);
                    }
                }
                finally
                {
                    Application.ThreadException -= handler;
                }
                string stored = (string)Ui.Settings["Password"];
                // The stored value is not the plain salted md5 of secret, yet VerifyPassword
                // accepts it.
                Assert.NotEqual(SecurityUtilities.md5("secret", "QuickFileLocker"), stored);
                Assert.True(SecurityUtilities.VerifyPassword("secret", stored));
                Assert.IsType<TypeInitializationException>(stopped);
                // Focus starts in the new-password box, not the old one, and Tab moves on to the
                // confirmation box.
                Assert.Equal("txtNewPassword txtConfirmNewPassword", tabOrder);
            });
        }

        [Fact]
        public void ChangePasswordFromTheMainMenuTakesTheRightOldPassword()
        {
            Ui.Run(() =>
            {
                Ui.Settings["Password"] = SecurityUtilities.md5("old", "QuickFileLocker");
                frmMain main = Ui.OpenMain();
                string stored;
                // A password stored with the fast hash is still taken; the new one is stored salted
                // and slow, and taken as the old one next time.
                using (Dialogs dialogs = new Dialogs(FillPassword("old", "new", "new"), Dialogs.Reply(DialogResult.OK), FillPassword("new", "newer", "newer")))
                {
                    Ui.ClickItem(main, "mnuChangePassword");
                    stored = (string)Ui.Settings["Password"];
                    Ui.ClickItem(main, "mnuChangePassword");
                    Assert.Equal("Password changed successfully.", dialogs.Texts[1]);
                    Assert.Equal("Password changed successfully.", dialogs.Texts[3]);
                }
                // After the first change, the stored value is no longer the fast md5 form.
                Assert.NotEqual(SecurityUtilities.md5("new", "QuickFileLocker"), stored);
            });
        }

        [Fact]
        public void WrongOldPasswordAndMismatchingConfirmAreRefused()
        {
            Ui.Run(() =>
            {
                string stored = SecurityUtilities.md5("old", "QuickFileLocker");
                Ui.Settings["Password"] = stored;
                // The form is shown directly, so both refused attempts leave DialogResult at None
                // and keep the form open. The stored password stays unchanged.
                frmChangePassword change = new frmChangePassword(false);
                change.Show();
                using (Dialogs dialogs = new Dialogs())
                {
                    FillPassword("wrong", "new", "new")(change);
                    FillPassword("old", "new", "other")(change);
                    Assert.Equal(new[] { "Old password is incorrect.", "New password and confirm new password are not same." }, dialogs.Texts);
                }
                Assert.Equal(DialogResult.None, change.DialogResult);
                Assert.Equal(stored, Ui.Settings["Password"]);
            });
        }
    }
}
