/*
 * Clicks main menu items on a form opened over prepared rows and checks both the windows that open
 * and the files and rows afterwards. The items covered are the system check, the unlocker setup
 * launcher, about, uninstall, crash recovery, encrypting or decrypting selected rows, selecting
 * protected rows, and the encrypt-files dialog. Some tests start from rows that were locked by
 * hand without the lock button. The texts of the windows come from a Dialogs scope. Dialogs whose
 * controls have no known names are searched through the whole control tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Locks by hand: each file is moved under o_ID to quicklocker plus a new Guid, FilePath
        /// takes that name, IsLocked is set and Lock is cleared. The Guid keeps the names distinct
        /// inside one folder.
        /// </summary>
        private static List<DataRow> LockedList(params string[] names)
        {
            List<DataRow> rows = Ui.NewList(names);
            foreach (DataRow row in rows)
            {
                string locked = "quicklocker" + Guid.NewGuid();
                File.Move(row["ID"].ToString(), Path.Combine(row["o_ID"].ToString(), locked));
                row["FilePath"] = locked;
                row["IsLocked"] = true;
                row["Lock"] = false;
            }
            return rows;
        }

        [Fact]
        public void SystemCheckPassesWithTheProgramsFilesAndReportsAMissingOne()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                // UnlockSetup.exe under Utils in the startup folder is one file the check looks
                // for. The first check opens no window; with the file moved aside, the second
                // check reports failure.
                string setup = Path.Combine(Application.StartupPath, "Utils", "UnlockSetup.exe");
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.ClickItem(main, "mnuSystemCheck");
                    File.Move(setup, setup + ".away");
                    try
                    {
                        Ui.ClickItem(main, "mnuSystemCheck");
                    }
                    finally
                    {
                        // Moves the setup back even if the click throws, so later tests still find
                        // it.
                        File.Move(setup + ".away", setup);
                    }
                    Assert.Equal(new[] { "System Check failed. Ensure the application is properly unblocked." }, dialogs.Texts);
                }
            });
        }

        [Fact]
        public void UnlockerStartsTheSetupInTheUtilsFolder()
        {
            Ui.Run(() =>
            {
                string setup = Path.Combine(Application.StartupPath, "Utils", "UnlockSetup.exe");
                File.Move(setup, setup + ".away");
                try
                {
                    // The real setup is moved aside first. The test then expects the file at the
                    // path Ui.Recorder returns to appear once the menu item starts UnlockSetup.exe
                    // in that folder, and waits for it.
                    string started = Ui.Recorder(Path.GetDirectoryName(setup), "UnlockSetup.exe");
                    Ui.ClickItem(Ui.OpenMain(), "mnuUnlocker");
                    Ui.Pump(() => File.Exists(started));
                    Assert.True(File.Exists(started));
                }
                finally
                {
                    // Deletes whatever now sits at the setup path before moving the real one back,
                    // because File.Move throws when the target already exists.
                    File.Delete(setup);
                    File.Move(setup + ".away", setup);
                }
            });
        }

        [Fact]
        public void AboutShowsTitleAndVersion()
        {
            Ui.Run(() =>
            {
                string[] shown = null;
                using (new Dialogs(form =>
                {
                    // Reads the about form's labels while it is open, then closes it with OK.
                    shown = new[] { Ui.Get<Label>(form, "lblTitle").Text, Ui.Get<Label>(form, "lblVersion").Text };
                    form.DialogResult = DialogResult.OK;
                }))
                {
                    Ui.ClickItem(Ui.OpenMain(), "mnuAbout");
                }
                Assert.Equal(new[] { Application.ProductName, "Version " + Application.ProductVersion }, shown);
            });
        }

        [Fact]
        public void UninstallUnlocksEveryLockedFileOnOkAndNothingOnCancel()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = LockedList("a.txt", "b.txt");
                frmMain main = Ui.OpenMain();
                // Cancelling the uninstall form changes nothing, so every row stays locked.
                using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.Cancel)))
                {
                    Ui.ClickItem(main, "mnuUninstall");
                    Assert.All(rows, row => Assert.True((bool)row["IsLocked"]));
                }
                using (Dialogs dialogs = new Dialogs(form =>
                {
                    // The second run picks the first reason and clicks cmdOK. Texts[1] then holds
                    // the success message that follows the uninstall form's own text.
                    Ui.Get<ComboBox>(form, "cbReason").SelectedIndex = 0;
                    Dialogs.Click("cmdOK")(form);
                }))
                {
                    Ui.ClickItem(main, "mnuUninstall");
                    Assert.Equal("The operation completed successfully.", dialogs.Texts[1]);
                }
                Assert.All(rows, row => Assert.True(File.Exists(row["ID"].ToString())));
                Assert.All(rows, row => Assert.False((bool)row["IsLocked"]));
            });
        }

        [Fact]
        public void CrashRecoverListsTheLockedFilesAndRecoversThem()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = LockedList("a.txt", "b.txt");
                // Deleting b.txt's locked copy makes its recovery fail. The recovery list still
                // shows both original paths, a.txt is restored, and b.txt stays locked with an
                // error naming its ID.
                File.Delete(Path.Combine(rows[1]["o_ID"].ToString(), rows[1]["FilePath"].ToString()));
                string[] listed = null;
                using (Dialogs dialogs = new Dialogs(form =>
                {
                    // Captures the crash-recover list before recovering, then closes the form with
                    // Cancel.
                    listed = Ui.Get<ListBox>(form, "lstLocked").Items.Cast<string>().ToArray();
                    Dialogs.Click("cmdRecover")(form);
                    form.DialogResult = DialogResult.Cancel;
                }))
                {
                    Ui.ClickItem(Ui.OpenMain(), "cmdMnuDebugCrashRecover");
                    Assert.Contains("Error unlocking:  " + rows[1]["ID"], dialogs.Texts[1]);
                }
                Assert.Equal(rows.Select(row => row["ID"].ToString()), listed);
                Assert.Equal("content of a.txt", File.ReadAllText(rows[0]["ID"].ToString()));
                Assert.True((bool)rows[1]["IsLocked"]);
            });
        }

        [Fact]
        public void EncryptAndDecryptSelectedActOnUnlockedFilesAloneWithAKeyThePasswordLeaves()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.bin", "b.bin", "box.bin");
                // Raw bytes such as 0, 255, 10 and 13 make the round trip compare exact bytes
                // rather than text.
                byte[] content = { 0, 1, 2, 255, 128, 10, 13 };
                File.WriteAllBytes(rows[1]["ID"].ToString(), content);
                // box.bin is marked Encrypted and given two inner rows, a folder and a locked
                // file, which are checked at the end.
                rows[2]["Encrypted"] = true;
                DataRow folder = Ui.AddInner(rows[2], "inner", true);
                DataRow locked = Ui.AddInner(rows[2], "inner.bin", false);
                locked["IsLocked"] = true;
                frmMain main = Ui.OpenMain();
                // Selects grid rows 0 and 1, so a.bin and b.bin are encrypted; both must differ on
                // disk afterwards.
                Ui.Select(main, 0, 1);
                Ui.ClickItem(main, "mnuSelectEncrypt");
                Assert.NotEqual("content of a.bin", File.ReadAllText(rows[0]["ID"].ToString()));
                Assert.NotEqual(content, File.ReadAllBytes(rows[1]["ID"].ToString()));
                Ui.Select(main, 1);
                Ui.Select(main, 0);
                // Ui.Count returns text, so the grid count is compared as a string.
                Assert.Equal("4", Ui.Count(main));
                // The password changes between encrypt and decrypt, yet decrypt still restores
                // both files exactly, so the key does not follow the Password setting.
                Ui.Settings["Password"] = "changed";
                Ui.Select(main, 0, 1);
                Ui.ClickItem(main, "mnuSelectDecrypt");
                Assert.Equal("content of a.bin", File.ReadAllText(rows[0]["ID"].ToString()));
                Assert.Equal(content, File.ReadAllBytes(rows[1]["ID"].ToString()));
                Ui.Select(main, 2);
                Assert.Equal("2", Ui.Count(main));
                Ui.Select(main, 0, 1);
                // The last encrypt runs after the third row was selected; neither the inner folder
                // nor the locked inner file may end up with ContentEncrypted.
                Ui.ClickItem(main, "mnuSelectEncrypt");
                Assert.False((bool)folder["ContentEncrypted"]);
                Assert.False((bool)locked["ContentEncrypted"]);
            });
        }

        [Fact]
        public void SelectProtectedSelectsTheLockedRows()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt", "c.txt");
                rows[1]["IsLocked"] = true;
                frmMain main = Ui.OpenMain();
                Ui.ClickItem(main, "mnuSelectProtected");
                // Maps each selected grid row back to its DataRow through the DataRowView it is
                // bound to; only b.txt, the one locked row, may be selected.
                Assert.Equal(new[] { rows[1] }, main.dgFiles.SelectedRows.Cast<DataGridViewRow>().Select(row => ((DataRowView)row.DataBoundItem).Row));
            });
        }

        [Fact]
        public void EncryptFilesEncryptsTheListedFilesPickedInTheDialog()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt");
                frmMain main = Ui.OpenMain();
                using (new Dialogs(form =>
                {
                    // The encrypt-files dialog is a file picker without named controls: the
                    // editable DropDown combo box takes the file name, and the button whose text
                    // is Open confirms. Only a.txt is picked, so b.txt keeps its content.
                    ComboBox name = Controls(form).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown);
                    name.Text = rows[0]["ID"].ToString();
                    Controls(form).OfType<Button>().First(button => button.Text == "Open").PerformClick();
                }))
                {
                    Ui.ClickItem(main, "mnuFormsEncryptFiles");
                }
                Assert.NotEqual("content of a.txt", File.ReadAllText(rows[0]["ID"].ToString()));
                Assert.Equal("content of b.txt", File.ReadAllText(rows[1]["ID"].ToString()));
            });
        }

        /// <summary>
        /// Yields every descendant control depth-first, each control before its children, recursing
        /// through nested containers.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control))
                {
                    yield return child;
                }
            }
        }
    }
}
