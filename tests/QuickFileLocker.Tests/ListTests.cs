using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class ListTests
    {
        [Fact]
        public void ClosingKeepsTheListEncryptedAndALockRequestReadsItBack()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt");
                rows[1]["Lock"] = false;
                string path = rows[0]["ID"].ToString();
                Ui.Settings["AskForLockOnExit"] = true;
                frmMain main = Ui.OpenMain();
                main.Size = new Size(520, 410);
                Ui.Pump(() => main.Width == 520);
                using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.No)))
                {
                    main.Close();
                    Assert.Equal(new[] { "Lock the ticked files before closing?" }, dialogs.Texts);
                }
                Assert.Equal(520, Ui.Settings["Width"]);
                Assert.Equal(410, Ui.Settings["Height"]);
                Assert.DoesNotContain("a.txt", File.ReadAllText(MyDocs.appdir + @"\lockhistory"));

                MyDocs.LockTable = new DataTable("Mytable");
                new LockHelper().ExecuteFromWindowsExplorer(new[] { path }, LockHelper.LockActionShellExt.Lock);
                frmMain next = Ui.OpenMain();
                Assert.Equal(2, MyDocs.LockTable.Rows.Count);
                using (new Dialogs())
                {
                    Ui.Get<Button>(next, "btnLockFile").PerformClick();
                }
                DataRow[] read = MyDocs.LockTable.Select("ID = '" + path + "'");
                Assert.True((bool)read[0]["IsLocked"]);
                Assert.False(File.Exists(path));
            });
        }

        [Fact]
        public void OpenFolderRequestSearchesTheFileFolderAndShowsTheWindow()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("a.txt")[0];
                frmMain main = Ui.OpenMain();
                main.Hide();
                LockHelper.LockActionFromWindowsExplorer = LockHelper.LockActionShellExt.OpenFolder;
                try
                {
                    Ui.Call(main, "HandleExplorerRequest", (object)new[] { row["ID"].ToString() });
                }
                finally
                {
                    LockHelper.LockActionFromWindowsExplorer = LockHelper.LockActionShellExt.None;
                }
                Assert.Equal(row["o_ID"], Ui.Get<TextBox>(main, "cf1df44594518394f096c09742a39ebba").Text);
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void ExitRequestUnlocksTheTickedFilesAndQuits()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("a.txt")[0];
                frmMain main = Ui.OpenMain();
                using (new Dialogs())
                {
                    Ui.Get<Button>(main, "btnLockFile").PerformClick();
                    row["Lock"] = true;
                    Ui.Call(main, "HandleExplorerRequest", (object)new[] { "Exit" });
                }
                Assert.True(main.IsDisposed);
                Assert.False((bool)row["IsLocked"]);
                Assert.True(File.Exists(row["ID"].ToString()));
                // Application.Exit leaves a quit message, which ends the next modal loop at once.
                using (Form quit = new Form())
                {
                    quit.ShowDialog();
                }
            });
        }
    }
}
