/*
 * Drives the main form's lock and unlock buttons, the progress form's stop button and the debug
 * crash-recover menu item against real files and folders that Ui.NewList creates, then checks both
 * the list rows and the disk. Each test sets up rows before Ui.OpenMain opens the main form and
 * runs inside Ui.Run. Clicks happen inside a Dialogs scope whose Texts collect, in order, the
 * texts of the windows that open. A locked entry is found on disk by joining the row's o_ID with
 * its FilePath.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class LockTests
    {
        /// <summary>
        /// After locking, FilePath holds the renamed name, so this join gives where the locked file
        /// now sits; after unlocking, the tests expect FilePath to be empty again.
        /// </summary>
        private static string LockedPath(DataRow row)
        {
            return Path.Combine(row["o_ID"].ToString(), row["FilePath"].ToString());
        }

        private static void Click(frmMain main, string button)
        {
            Ui.Get<Button>(main, button).PerformClick();
        }

        [Fact]
        public void LockAndUnlockButtonsRenameTheTickedFilesAndBack()
        {
            Ui.Run(() =>
            {
                // Rows start ticked in their Lock column; unticking c.txt means only the first two
                // rows are locked.
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt", "c.txt");
                rows[2]["Lock"] = false;
                // A stored read-only flag comes back on unlocking; an "as folder" file is locked as a file.
                rows[0]["ReadOnlyAtt"] = true;
                rows[1]["IsActive"] = true;
                frmMain main = Ui.OpenMain();
                List<string> steps = new List<string>();
                // Records progress value over maximum at each report. With two ticked rows the
                // expected sequence is 1/2 then 2/2, so there is one report per file, counted from
                // one.
                main.bwLock.ProgressChanged += (s, e) => steps.Add(frmProgress.Instance.progressBar1.Value + "/" + frmProgress.Instance.progressBar1.Maximum);
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(main, "btnLockFile");
                    foreach (DataRow row in rows.GetRange(0, 2))
                    {
                        // For each locked row the original path must be gone, and the renamed file
                        // must exist and be read-only.
                        Assert.True((bool)row["IsLocked"]);
                        Assert.StartsWith("quicklocker", row["FilePath"].ToString());
                        Assert.False(File.Exists(row["ID"].ToString()));
                        Assert.True(File.Exists(LockedPath(row)));
                        Assert.True(new FileInfo(LockedPath(row)).IsReadOnly);
                    }
                    Assert.Equal(new[] { "1/2", "2/2" }, steps);
                    Assert.False((bool)rows[2]["IsLocked"]);
                    // Unticking b.txt before unlocking keeps it locked, so only a.txt is restored.
                    // The two success texts are one from the lock run and one from the unlock run.
                    rows[1]["Lock"] = false;
                    Click(main, "btnUnlockFile");
                    Assert.Equal(new[] { "The operation completed successfully.", "The operation completed successfully." }, dialogs.Texts);
                }
                // a.txt keeps its content through the round trip, its stored ReadOnlyAtt flag puts
                // the read-only attribute back, and Lock is cleared after unlocking.
                Assert.Equal("content of a.txt", File.ReadAllText(rows[0]["ID"].ToString()));
                Assert.True(new FileInfo(rows[0]["ID"].ToString()).IsReadOnly);
                Assert.Equal("", rows[0]["FilePath"]);
                Assert.False((bool)rows[0]["Lock"]);
                Assert.True((bool)rows[1]["IsLocked"]);
            });
        }

        [Fact]
        public void LockedFilesStayVisibleWhenNotHiddenAndNoSuccessMessageWhenOff()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("a.txt")[0];
                // With both settings off, no window is expected, and the locked file is expected
                // not to be read-only, unlike in the first test, where these settings are left as
                // Ui sets them.
                Ui.Settings["HideLockedFiles"] = false;
                Ui.Settings["ShowMsgOnActionSuccess"] = false;
                frmMain main = Ui.OpenMain();
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(main, "btnLockFile");
                    // The condition never holds, so this waits out the 300 limit, giving any late
                    // message window time to open before Texts is checked.
                    Ui.Pump(() => false, 300);
                    Assert.Empty(dialogs.Texts);
                }
                Assert.True((bool)row["IsLocked"]);
                Assert.False(new FileInfo(LockedPath(row)).IsReadOnly);
            });
        }

        [Fact]
        public void UnlockOfAMissingFileReportsItAndRemoveUnlockDropsTheUnlockedRows()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("gone.txt", "kept.txt");
                string kept = rows[1]["ID"].ToString();
                // With RemoveUnlock on, a successful unlock drops its row from the list, while a
                // failed one stays.
                Ui.Settings["RemoveUnlock"] = true;
                frmMain main = Ui.OpenMain();
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(main, "btnLockFile");
                    // Deleting the locked copy of gone.txt makes its unlock fail. Both rows are
                    // ticked again so that both go through the unlock.
                    File.Delete(LockedPath(rows[0]));
                    rows[0]["Lock"] = true;
                    rows[1]["Lock"] = true;
                    Click(main, "btnUnlockFile");
                    // Texts[1] is the second window, after the lock run's success message; it
                    // names the failed row's ID.
                    Assert.Contains("Error unlocking:  " + rows[0]["ID"], dialogs.Texts[1]);
                }
                // Only the failed row is left in MyDocs.LockTable, the grid count reads 1, and
                // that row still counts as locked.
                Assert.Equal(new[] { rows[0] }, MyDocs.LockTable.Select());
                Assert.Equal("1", Ui.Count(main));
                Assert.True((bool)rows[0]["IsLocked"]);
                Assert.True(File.Exists(kept));
            });
        }

        [Fact]
        public void UnlockRenamesALockedFolderBack()
        {
            Ui.Run(() =>
            {
                // A trailing slash makes NewList create a folder. The test then locks it by hand,
                // renaming it to 7_QClockerId_ under o_ID and setting the row's flags, so only the
                // unlock path runs.
                DataRow row = Ui.NewList("folder/")[0];
                string path = row["ID"].ToString();
                Directory.Move(path, Path.Combine(row["o_ID"].ToString(), "7_QClockerId_"));
                row["FilePath"] = "7_QClockerId_";
                row["IsLocked"] = true;
                row["Lock_Contents"] = true;
                row["IndexedAtt"] = true;
                frmMain main = Ui.OpenMain();
                using (new Dialogs())
                {
                    Click(main, "btnUnlockFile");
                }
                Assert.True(Directory.Exists(path));
                Assert.False(new DirectoryInfo(path).Attributes.HasFlag(FileAttributes.ReadOnly));
                Assert.False((bool)row["IsLocked"]);
            });
        }

        [Fact]
        public void StopOnTheProgressFormEndsTheLockLoop()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt");
                frmMain main = Ui.OpenMain();
                // The progress form is opened directly. Pressing its stop button sets the static
                // frmMain.ActionStopped, and a later LockFilesFolders call is expected to lock
                // nothing and leave the file in place.
                frmProgress progress = new frmProgress(main);
                progress.Show();
                Ui.Get<Button>(progress, "btnStop").PerformClick();
                Assert.True(frmMain.ActionStopped);
                new LockHelper().LockFilesFolders(rows, false, false);
                Assert.False((bool)rows[0]["IsLocked"]);
                Assert.True(File.Exists(rows[0]["ID"].ToString()));
            });
        }

        [Fact]
        public void EachActionReportsItsOwnResultNoneAfterAStopAndRecoverRunsAfterIt()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt");
                frmMain main = Ui.OpenMain();
                // Answers are used in order: three OK replies, then one that clicks cmdRecover
                // when the form is the crash-recover form and closes it with Cancel.
                using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.OK), Dialogs.Reply(DialogResult.OK), Dialogs.Reply(DialogResult.OK), form =>
                {
                    if (form is frmCrashRecover)
                    {
                        Dialogs.Click("cmdRecover")(form);
                    }
                    form.DialogResult = DialogResult.Cancel;
                }))
                {
                    rows[0]["Lock"] = false;
                    rows[1]["Lock"] = false;
                    Click(main, "btnLockFile");
                    Click(main, "btnLockFile");
                    rows[0]["Lock"] = true;
                    Click(main, "btnLockFile");
                    rows[1]["Lock"] = true;
                    // From here on, the first progress report presses stop, so this run is cut
                    // short.
                    main.bwLock.ProgressChanged += (s, e) => Ui.Get<Button>(frmProgress.Instance, "btnStop").PerformClick();
                    Click(main, "btnLockFile");
                    Ui.Pump(() => false, 300);
                    Assert.Equal(new[] { "Nothing todo", "Nothing todo", "The operation completed successfully." }, dialogs.Texts);
                    Ui.ClickItem(main, "cmdMnuDebugCrashRecover");
                    // Texts[3] belongs to the crash-recover form; the recovery's success follows
                    // at Texts[4]. Afterwards a.txt has its content back and no row is locked.
                    Assert.Equal("The operation completed successfully.", dialogs.Texts[4]);
                }
                Assert.Equal("content of a.txt", File.ReadAllText(rows[0]["ID"].ToString()));
                Assert.All(rows, row => Assert.False((bool)row["IsLocked"]));
            });
        }
    }
}
