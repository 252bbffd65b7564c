/*
 * Drives the main window's file grid through its context menu, search box, column chooser and drop
 * handler, on the single UI thread that Ui.Run provides. Each test builds a fresh list with
 * Ui.NewList and opens the window with Ui.OpenMain. It then acts through real controls, or through
 * handlers reached by reflection, and checks the rows of MyDocs.LockTable, the files on disk or
 * the texts that Dialogs collected. Any modal window an action opens is answered by a Dialogs
 * object that lives around that action, in the order the windows appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace QuickFileLocker.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Opens the grid's menu with the mouse at the given point of the grid.
        /// </summary>
        private static bool OpenMenuAt(frmMain main, Point point)
        {
            // The real cursor is moved because the Opening handler gets no mouse data in its
            // CancelEventArgs. The pump waits until Control.MousePosition reports the new point,
            // so anything that reads it sees the click position.
            Cursor.Position = main.dgFiles.PointToScreen(point);
            Ui.Pump(() => Control.MousePosition == Cursor.Position);
            CancelEventArgs e = new CancelEventArgs();
            Ui.Call(main, "ctxGrid_Opening", main.dgFiles, e);
            // True when the handler let the menu open; it cancels for a point with no row beneath
            // it, as the last check of the first test expects.
            return !e.Cancel;
        }

        private static bool[] MenuState(frmMain main)
        {
            // The returned flags follow this order, and the expected arrays below use the same
            // order.
            string[] items = { "ctxSetDir", "ctxOpenFolder", "ctxOpenFile", "ctxCopyPath", "ctxDecrypt" };
            return Array.ConvertAll(items, item => Ui.Get<ToolStripMenuItem>(main, item).Enabled);
        }

        [Fact]
        public void SelectingAnEncryptedRowListsItsContentAndTheMenuFitsEachKind()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("plain.txt", "sealed.txt");
                // Marking the second row encrypted and adding two rows whose o_ID is its path
                // gives it contents, so selecting it later narrows the list to those two.
                rows[1]["Encrypted"] = true;
                Ui.AddInner(rows[1], "inner", true);
                Ui.AddInner(rows[1], "inner.txt", false);
                frmMain main = Ui.OpenMain();
                Assert.Equal("3", Ui.Count(main));
                Rectangle first = main.dgFiles.GetRowDisplayRectangle(0, false);
                // For a plain file row, only opening the file and copying its path are enabled.
                Assert.True(OpenMenuAt(main, new Point(first.X + 60, first.Y + 5)));
                Assert.Equal(new[] { false, false, true, true, false }, MenuState(main));
                // Selecting the encrypted row puts its path into the search box, and the count
                // falls from 3 to 2: the inner folder and the inner file.
                Ui.Select(main, 1);
                Assert.Equal("2", Ui.Count(main));
                Assert.Equal(rows[1]["ID"], Ui.Get<TextBox>(main, "txtSearch").Text);
                // The two inner rows may be shown in either order, so the folder's index is read
                // from its IsDir cell rather than assumed.
                int folder = (bool)main.dgFiles.Rows[0].Cells["IsDir"].Value ? 0 : 1;
                Rectangle bounds = main.dgFiles.GetRowDisplayRectangle(folder, false);
                Assert.True(OpenMenuAt(main, new Point(bounds.X + 60, bounds.Y + 5)));
                // For a folder the menu flips: the folder actions are on, and the file actions and
                // decrypt are off.
                Assert.Equal(new[] { true, true, false, false, false }, MenuState(main));
                // A point just above the grid's bottom edge lies below the last row, so the menu
                // must not open.
                Assert.False(OpenMenuAt(main, new Point(60, main.dgFiles.Height - 5)));
            });
        }

        [Fact]
        public void ContextMenuLocksAndUnlocksAndLockAsFolderMarksTheRow()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("a.txt")[0];
                frmMain main = Ui.OpenMain();
                Ui.Select(main, 0);
                // Three dialogs are expected here, one for each action, all answered OK; the third
                // is the one the set-dir action shows.
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.ClickItem(main, "ctxLock");
                    Assert.True((bool)row["IsLocked"]);
                    // The row is ticked again before each action, so each action applies to it
                    // whatever the previous one left in the tick.
                    row["Lock"] = true;
                    Ui.ClickItem(main, "ctxUnlock");
                    Assert.False((bool)row["IsLocked"]);
                    row["Lock"] = true;
                    Ui.ClickItem(main, "ctxSetDir");
                    Assert.Equal("The operation completed successfully.", dialogs.Texts[2]);
                }
                // A file marked as folder is still locked as a file.
                Assert.True((bool)row["IsActive"]);
                Assert.True((bool)row["IsLocked"]);
                Assert.False(File.Exists(row["ID"].ToString()));
            });
        }

        [Fact]
        public void OpenFileUnlocksTheTickedFilesAndStartsTheSelectedOne()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("open.sh")[0];
                // The recorder script is written at the row's own path, so the listed file is the
                // script itself, and the marker file appears only if it was started.
                string marker = Ui.Recorder(row["o_ID"].ToString(), "open.sh");
                frmMain main = Ui.OpenMain();
                using (new Dialogs())
                {
                    // Locking first means the open action has to unlock the ticked file before it
                    // can start it.
                    Ui.Get<Button>(main, "btnLockFile").PerformClick();
                    row["Lock"] = true;
                    Ui.Select(main, 0);
                    Ui.ClickItem(main, "ctxOpenFile");
                }
                // The script runs as a separate process, so the window is pumped until the marker
                // appears or ten seconds pass.
                Ui.Pump(() => File.Exists(marker));
                Assert.True(File.Exists(marker));
                Assert.False((bool)row["IsLocked"]);
            });
        }

        [Fact]
        public void CopyPathAndPropertiesUseTheSelectedRow()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "b.txt");
                frmMain main = Ui.OpenMain();
                Ui.Select(main, 1);
                Ui.ClickItem(main, "ctxCopyPath");
                Assert.Equal(rows[1]["ID"], Clipboard.GetText());
                string bin = Ui.NewFolder();
                // A script named rundll32.exe in a new folder, put first on the colon-separated
                // PATH, is found before any other command of that name.
                string properties = Ui.Recorder(bin, "rundll32.exe");
                string path = Environment.GetEnvironmentVariable("PATH");
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                try
                {
                    Ui.ClickItem(main, "ctxProperties");
                    Ui.Pump(() => File.Exists(properties));
                }
                finally
                {
                    // PATH is restored even when the click throws, since the process keeps the
                    // variable for every later test.
                    Environment.SetEnvironmentVariable("PATH", path);
                }
                // The script echoes its arguments on one line with echo's newline, so the expected
                // text ends in \n and must carry the selected row's path.
                Assert.Equal("shell32.dll,Options_RunDLL 12 " + rows[1]["ID"] + "\n", File.ReadAllText(properties));
            });
        }

        [Fact]
        public void RemoveAsksOnlyForDirectoriesAndYesRemovesThemAlone()
        {
            Ui.Run(() =>
            {
                List<DataRow> rows = Ui.NewList("a.txt", "sealed.txt");
                rows[1]["Encrypted"] = true;
                DataRow folder = Ui.AddInner(rows[1], "inner", true);
                DataRow file = Ui.AddInner(rows[1], "inner.txt", false);
                frmMain main = Ui.OpenMain();
                Ui.Select(main, 0);
                // No Dialogs is alive here, so removing a plain file row must ask nothing;
                // Detached shows the row has left the table.
                Ui.ClickItem(main, "ctxRemove");
                Assert.Equal(DataRowState.Detached, rows[0].RowState);
                Assert.Equal("2", Ui.Count(main));
                Ui.Select(main, 0);
                // Two answers are queued: the first removal is cancelled and the second confirmed.
                // Only the folder row among the two selected ones asks each time.
                using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.Cancel), Dialogs.Reply(DialogResult.Yes)))
                {
                    Ui.Select(main, 0, 1);
                    Ui.ClickItem(main, "ctxRemove");
                    // Cancel keeps all three remaining rows in the table.
                    Assert.Equal(3, MyDocs.LockTable.Rows.Count);
                    Ui.ClickItem(main, "ctxRemove");
                    Assert.Equal(2, dialogs.Texts.Count);
                }
                // Yes removed only the folder row; the inner file row survives although it was
                // selected too.
                Assert.Equal(DataRowState.Detached, folder.RowState);
                Assert.NotEqual(DataRowState.Detached, file.RowState);
            });
        }

        [Fact]
        public void SearchMatchesWildcardsAndQuotesLiterallyAndClearShowsAll()
        {
            Ui.Run(() =>
            {
                // The names hold characters that are special in LIKE-style patterns and quoted
                // strings, plus zwy.txt, which a wildcard reading of z*y would also match.
                Ui.NewList("z*y.txt", "z%y.txt", "z[1].txt", "it's.txt", "zwy.txt");
                frmMain main = Ui.OpenMain();
                TextBox search = Ui.Get<TextBox>(main, "txtSearch");
                Button clear = Ui.Get<Button>(main, "btnClearSearch");
                foreach (string text in new[] { "z*y", "%", "[1]", "'" })
                {
                    search.Text = text;
                    // Exactly one match for each text means it was taken literally: z*y does not
                    // also match zwy.txt.
                    Assert.Equal("1", Ui.Count(main));
                }
                search.Text = "z";
                // Every name except it's.txt contains z, hence 4 of the 5.
                Assert.Equal("4", Ui.Count(main));
                Assert.True(clear.Visible);
                clear.PerformClick();
                Assert.Equal("", search.Text);
                Assert.Equal("5", Ui.Count(main));
                Assert.False(clear.Visible);
            });
        }

        [Fact]
        public void ColumnChooserShowsAndHidesColumnsAndSavesThem()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.OpenMain();
                ToolStripMenuItem columns = Ui.Get<ToolStripMenuItem>(main, "mnuColumns");
                Ui.Call(main, "mnuColumns_DropDownOpening", columns, EventArgs.Empty);
                // The chooser's third entry is the Path column's item, and it is checked while
                // that column shows.
                ToolStripMenuItem path = (ToolStripMenuItem)columns.DropDownItems[2];
                Assert.True(path.Checked);
                path.PerformClick();
                Assert.False(main.dgFiles.Columns["Path"].Visible);
                // The visible columns are saved as their names in grid order, joined by |, and
                // Path has dropped out of the list.
                Assert.Equal("Lock|FilenameSafe|IsFolder|IsLocked|Encrypted|IsActive", Ui.Settings["GridColumns"]);
                Ui.Call(main, "mnuColumns_DropDownOpening", columns, EventArgs.Empty);
                Assert.False(path.Checked);
                path.PerformClick();
                Assert.True(main.dgFiles.Columns["Path"].Visible);
                // Showing Path again puts it back in its place and leaves other hidden columns,
                // such as SubstitutionPath, hidden.
                Assert.False(main.dgFiles.Columns["SubstitutionPath"].Visible);
                Assert.Equal("Lock|FilenameSafe|Path|IsFolder|IsLocked|Encrypted|IsActive", Ui.Settings["GridColumns"]);
            });
        }

        [Fact]
        public void DroppedFolderAsksAboutRenamingOnlyWhenSetToAskThenStopsAtTheHiddenAdd()
        {
            Ui.Run(() =>
            {
                DataRow row = Ui.NewList("folder/")[0];
                frmMain main = Ui.OpenMain();
                // The drop carries the folder's path as a single FileDrop entry, and the same
                // event args serve all three settings.
                DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { row["ID"].ToString() }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                foreach (int setting in new[] { 0, 1, 2 })
                {
                    Ui.Settings["DoNotRenameFolder"] = setting;
                    using (Dialogs dialogs = new Dialogs(Dialogs.Reply(DialogResult.Yes)))
                    {
                        // Every drop is expected to end in TypeInitializationException, so the
                        // test checks only the dialogs that opened before it.
                        Assert.Throws<TypeInitializationException>(() => Ui.Call(main, "frmMain_DragDrop", main, drop));
                        // Only setting 1 asks, once, with the rename question; settings 0 and 2 go
                        // on without a dialog.
                        Assert.Equal(setting == 1 ? new[] { "Rename Surplus Folders?" } : new string[0], dialogs.Texts);
                    }
                }
            });
        }
    }
}
