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
                Exception stopped = null;
                ThreadExceptionEventHandler handler = (s, e) => stopped = e.Exception;
                Application.ThreadException += handler;
                try
                {
                    using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.OK), FillPassword("", "secret", "secret")))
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
                Assert.Equal(SecurityUtilities.md5("secret", "QuickFileLocker"), Ui.Settings["Password"]);
                Assert.IsType<TypeInitializationException>(stopped);
            });
        }
    }
}
