/*
 * Tests how the main window stores its list on closing and carries out requests that come from the
 * file manager's shell extension. A request is set in the static
 * LockHelper.LockActionFromWindowsExplorer and handled by CarryOutExplorerRequest or
 * HandleExplorerRequest, reached by reflection. Every test puts that field back to None in a
 * finally block, because it outlives the window. Setting listLoaded marks a window as having
 * loaded the stored list, and closing writes the list back only when it is set.
 */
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
        public void ClosingKeepsTheLoadedListEncryptedAndNeverOneThatWasNotLoaded()
        {
            Ui.Run(() =>
            {
                Ui.NewList("a.txt", "b.txt");
                string stored = MyDocs.appdir + @"\lockhistory";
                // The stored list is deleted first, so finding it after closing proves the close
                // wrote it.
                File.Delete(stored);
                Ui.Settings["AskForLockOnExit"] = true;
                frmMain main = Ui.OpenMain();
                main.Size = new Size(520, 410);
                // The resize goes through the window manager, so the pump waits for the new width
                // before closing saves it.
                Ui.Pump(() => main.Width == 520);
                using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.No)))
                {
                    // A second window that never loaded the list must not write it, and it asks
                    // nothing either: the only collected text is the main window's question.
                    Ui.OpenMain().Close();
                    Assert.False(File.Exists(stored));
                    Ui.Set(main, "listLoaded", true);
                    main.Close();
                    Assert.Equal(new[] { "Lock the ticked files before closing?" }, dialogs.Texts);
                }
                Assert.Equal(520, Ui.Settings["Width"]);
                Assert.Equal(410, Ui.Settings["Height"]);
                // The plain file name must not appear in the stored list, which is written
                // encrypted.
                Assert.DoesNotContain("a.txt", File.ReadAllText(stored));
            });
        }

        /// <summary>
        /// Starts the main window as the file manager does, with the stored list loaded, carries
        /// out the request and closes the window, which stores the list again.
        /// </summary>
        private static void Request(LockHelper.LockActionShellExt action, params string[] paths)
        {
            frmMain main = Ui.OpenMain(paths);
            // Marked as loaded so the close at the end writes the list back for the next request
            // to load.
            Ui.Set(main, "listLoaded", true);
            LockHelper.LockActionFromWindowsExplorer = action;
            try
            {
                using (new Dialogs())
                {
                    // Every dialog the request raises is answered OK.
                    Ui.Call(main, "CarryOutExplorerRequest");
                    main.Close();
                }
            }
            finally
            {
                LockHelper.LockActionFromWindowsExplorer = LockHelper.LockActionShellExt.None;
            }
        }

        [Fact]
        public void LockUnlockAndUnlockFolderRequestsActOnTheRequestedRowsAlone()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt", "folder/");
                string a = rows[0]["ID"].ToString(), b = rows[1]["ID"].ToString(), folder = rows[2]["ID"].ToString();
                rows[0]["Lock"] = false;
                // The folder is moved away under the name also stored in FilePath and marked
                // locked, so it is missing from its path until the UnlockFolder request.
                Directory.Move(folder, Path.Combine(rows[2]["o_ID"].ToString(), "7_QClockerId_"));
                rows[2]["FilePath"] = "7_QClockerId_";
                rows[2]["IsLocked"] = true;
                rows[2]["Lock_Contents"] = true;
                // A request with no action changes nothing.
                Request(LockHelper.LockActionShellExt.None);
                // Only the requested file is locked; b.txt stays although it is ticked.
                Request(LockHelper.LockActionShellExt.Lock, a);
                Assert.False(File.Exists(a));
                Assert.True(File.Exists(b));
                // Unlocking a leaves the locked folder where it is.
                Request(LockHelper.LockActionShellExt.Unlock, a);
                Assert.Equal("content of a.txt", File.ReadAllText(a));
                Assert.False(Directory.Exists(folder));
                Request(LockHelper.LockActionShellExt.UnlockFolder, folder);
                Assert.True(Directory.Exists(folder));
                Assert.True(File.Exists(b));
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
                    // Cast to object so the string array reaches the handler as its one argument,
                    // instead of being taken by Invoke as the whole argument list.
                    Ui.Call(main, "HandleExplorerRequest", (object)new[] { row["ID"].ToString() });
                }
                finally
                {
                    LockHelper.LockActionFromWindowsExplorer = LockHelper.LockActionShellExt.None;
                }
                // The search box is set to the file's folder, which lists the one file, and the
                // hidden window is shown again.
                Assert.Equal(row["o_ID"], Ui.Get<TextBox>(main, "txtSearch").Text);
                Assert.Equal("1", Ui.Count(main));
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
                    // The file is locked first and then ticked again, so the exit has a ticked,
                    // locked file to unlock.
                    Ui.Get<Button>(main, "btnLockFile").PerformClick();
                    row["Lock"] = true;
                    // With the open-folder action set, nothing after the quit uses the closed window.
                    LockHelper.LockActionFromWindowsExplorer = LockHelper.LockActionShellExt.OpenFolder;
                    try
                    {
                        Ui.Call(main, "HandleExplorerRequest", (object)new[] { "Exit" });
                    }
                    finally
                    {
                        LockHelper.LockActionFromWindowsExplorer = LockHelper.LockActionShellExt.None;
                    }
                }
                // The exit disposes the window after unlocking the file, which is back at its
                // path.
                Assert.True(main.IsDisposed);
                Assert.False((bool)row["IsLocked"]);
                Assert.True(File.Exists(row["ID"].ToString()));
                // Application.Exit leaves a quit message, which ends the next modal loop at once.
                using (Form quit = new Form())
                {
                    // One modal loop runs here so the pending quit message is used up before a
                    // later test shows a dialog.
                    quit.ShowDialog();
                }
            });
        }
    }
}
