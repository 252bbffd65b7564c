/*
 * Keeps MyDocs.LockTable, the table behind the dgFiles grid, in step with the files and folders
 * the user adds, and loads a stored copy of that table once the shared mutex is held. Adding a
 * path that already has a row updates a few flags on that row and returns it, so no second row is
 * made. The Add methods never throw to their callers: they return null and append text to the
 * static LockHelper.ErrorMsg, which callers clear before a run and show after it. Long work runs
 * on BackgroundWorkers while the UI thread pumps messages with Application.DoEvents until IsBusy
 * turns false.
 */
namespace QuickFileLocker
{
    using QuickFileLocker.Properties;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Picks the rows matched by a filter from the string table. With no match it only appends
        /// a translated message to ErrorMsg. With matches it runs bwUnlock_DoWork, opens the first
        /// row's path and then clears the flag column on every matched row.
        /// </summary>
        private void UnlockAndOpenShellSelection(frmProgress progressForm)
        {
            DataRow[] rowArray = MyDocs.LockTable.Select(A.StringTable.Get(0x4137));
            if (rowArray.Length == 0)
            {
                LockHelper.ErrorMsg = LockHelper.ErrorMsg + Localization.Translate(A.StringTable.Get(0x4192));
            }
            else
            {
                // Called directly rather than through a BackgroundWorker, so the steps below run
                // only after it returns.
                this.bwUnlock_DoWork(progressForm);
                // Any text in ErrorMsg stops the open, including text appended before this method
                // ran, because nothing here clears it.
                if (LockHelper.ErrorMsg == string.Empty)
                {
                    // Only the first matched row is opened, even when several matched. This column
                    // holds the full path that AddFile stores from filepath.
                    Process.Start(rowArray[0][A.StringTable.Get(0xbe2)].ToString());
                }
                foreach (DataRow row in rowArray)
                {
                    row.BeginEdit();
                    // This is the column that AddFile fills from its selected_shellext argument.
                    row[A.StringTable.Get(0x41f3)] = false;
                    // The table's AcceptChanges marks every row unchanged, so this reset is not
                    // left as a pending modification.
                    MyDocs.LockTable.AcceptChanges();
                    row.EndEdit();
                }
                // Goes through the static Instance rather than this, so the grid of the current
                // main form is the one redrawn.
                Instance.dgFiles.Refresh();
            }
        }

        /// <summary>
        /// Takes the shared mutex, then loads the stored table if its file exists. When
        /// IsSingleInstance is false, the wait happens behind a marquee progress window. Otherwise
        /// the UI thread waits with no window shown.
        /// </summary>
        private void WaitAndLoadFileList()
        {
            try
            {
                // Any failure from ReleaseMutex is ignored, so the method goes on even when
                // nothing was held.
                LockHelper.ReleaseMutex();
            }
            catch
            {
            }
            if (!LockHelper.IsSingleInstance())
            {
                this.bwProgress.RunWorkerAsync();
                frmProgress progress = new frmProgress(this);
                progress.SetMarquee();
                progress.Show(this);
                // The worker's WaitForMutexSafe calls Invoke back onto this thread. DoEvents is
                // what lets that call be processed. Without the pumping, the worker would wait on
                // the UI thread while the UI thread waits on the worker.
                while (this.bwProgress.IsBusy)
                {
                    Application.DoEvents();
                }
                // Closes the window through the static frmProgress.Instance, and only when it is
                // non-null, not through the local progress variable.
                if (frmProgress.Instance != null)
                {
                    frmProgress.Instance.Close();
                }
            }
            else
            {
                LockHelper.WaitForMutex();
            }
            if (System.IO.File.Exists(MyDocs.appdir + A.StringTable.Get(0xbba)))
            {
                // The stored text is passed with a second string to
                // A.Crypto.Decrypt and must come back as XML that ReadXml
                // accepts. Otherwise the exception leaves this method.
                string s = A.Crypto.Decrypt(System.IO.File.ReadAllText(MyDocs.appdir + A.StringTable.Get(0xbba)), A.StringTable.Get(0xbcf));
                // Rows are read into the existing LockTable. The table is not cleared first here.
                MyDocs.LockTable.ReadXml(new StringReader(s));
            }
        }

        /// <summary>
        /// Routes LockHelper.WaitForMutex onto the thread that owns the form. On that thread it
        /// waits directly; on any other thread it runs itself on the form and waits until it ends.
        /// </summary>
        private void WaitForMutexSafe()
        {
            if (this.InvokeRequired)
            {
                // Invoke returns only once the UI thread holds the mutex, so the background worker
                // stays busy until then and the list is loaded after it.
                base.Invoke(new MethodInvoker(this.WaitForMutexSafe));
            }
            else
            {
                LockHelper.WaitForMutex();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Its return is what ends the IsBusy loop in
        /// WaitAndLoadFileList.
        /// </summary>
        private void bwProgress_DoWork(object sender, DoWorkEventArgs e)
        {
            this.WaitForMutexSafe();
        }

        /// <summary>
        /// Lets the user pick several files, adds them on bwAddFiles while a progress window shows,
        /// then refreshes the grid, selects the new rows and scrolls to the first of them.
        /// </summary>
        private void AddFiles_Click(object sender, EventArgs e)
        {
            this.openFileDialog.Filter = A.StringTable.Get(0x4216);
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.FileName = "";
            // Cleared so that the message shown later holds only problems from this run.
            LockHelper.ErrorMsg = "";
            // The count from before the dialog marks where new rows begin. Rows at this index and
            // above are treated as new, which holds only while the refresh keeps them after the
            // old rows.
            int count = this.dgFiles.Rows.Count;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                frmProgress progress = new frmProgress(this);
                progress.Show(this);
                // The selected paths go to the worker as its argument. The loop below keeps the UI
                // responsive until the worker finishes.
                this.bwAddFiles.RunWorkerAsync(this.openFileDialog.FileNames);
                while (this.bwAddFiles.IsBusy)
                {
                    Application.DoEvents();
                }
                progress.Close();
                progress.Dispose();
                progress = null;
                Thread.Sleep(100);
                this.dgFiles.Refresh();
                // Errors are shown only when ActionStopped is false and the worker left text in
                // ErrorMsg.
                if (!ActionStopped && (LockHelper.ErrorMsg != string.Empty))
                {
                    Holder.ShowMessage(LockHelper.ErrorMsg);
                }
                Thread.Sleep(100);
                this.btnRefresh_Click(null, null);
                Thread.Sleep(100);
                int index = count;
                // Selects each row from the old count to the end. For example, with 5 rows before
                // and 3 added, rows 5, 6 and 7 are selected. Each one sleeps 100 ms on the UI
                // thread, so 20 new rows cost 2 seconds.
                while (index < this.dgFiles.Rows.Count)
                {
                    this.dgFiles.Rows[index].Selected = true;
                    Thread.Sleep(100);
                    index++;
                }
            }
            // This is also reached after a cancel. It scrolls only when the grid now has more rows
            // than before the dialog.
            if (this.dgFiles.Rows.Count > count)
            {
                this.dgFiles.FirstDisplayedScrollingRowIndex = this.dgFiles.Rows[count].Index;
            }
            this.UpdateFileCount();
        }

        /// <summary>
        /// Shows the number of rows in the grid's DataView, which counts rows after any view
        /// filter. A null DataSource leaves the label unchanged. A DataSource that is not a
        /// DataView makes the cast throw.
        /// </summary>
        private void UpdateFileCount()
        {
            DataView dataSource = (DataView) this.dgFiles.DataSource;
            if (dataSource != null)
            {
                this.lblFileCount.Text = dataSource.Count.ToString();
            }
        }

        /// <summary>
        /// Adds a file that is not shell-selected, not marked as a folder file and not encrypted.
        /// </summary>
        public static DataRow AddFile(string filepath)
        {
            return AddFile(filepath, false, false, "");
        }

        public static DataRow AddFile(string filepath, bool selected_shellext, bool is_folder_file, string locked_folder)
        {
            return AddFile(filepath, selected_shellext, is_folder_file, locked_folder, false);
        }

        /// <summary>
        /// Returns null for a path that LockHelper.IsLockedFile reports. For a path already in the
        /// table, it updates the selected_shellext and encrypt columns and returns that row without
        /// rereading size or dates. Otherwise it builds a new row from FileInfo. Any exception,
        /// such as for a missing file, appends a message with the path to ErrorMsg and returns
        /// null.
        /// </summary>
        public static DataRow AddFile(string filepath, bool selected_shellext, bool is_folder_file, string locked_folder, bool encrypt)
        {
            try
            {
                if (LockHelper.IsLockedFile(filepath))
                {
                    return null;
                }
                // The filter is two string-table parts wrapped around MyDocs.Sanitize(filepath).
                // Only the first matching row is used.
                DataRow[] rowArray = MyDocs.LockTable.Select(A.StringTable.Get(0x423d) + MyDocs.Sanitize(filepath) + A.StringTable.Get(0x179));
                if (rowArray.Length > 0)
                {
                    if (rowArray[0] == null)
                    {
                        return null;
                    }
                    rowArray[0].BeginEdit();
                    rowArray[0][A.StringTable.Get(0x41f3)] = selected_shellext;
                    rowArray[0][A.StringTable.Get(0x4256)] = encrypt;
                    MyDocs.LockTable.AcceptChanges();
                    rowArray[0].EndEdit();
                    return rowArray[0];
                }
                DataRow row = MyDocs.LockTable.NewRow();
                row[A.StringTable.Get(0x33c3)] = Path.GetFileName(filepath);
                row[A.StringTable.Get(0xbe2)] = filepath;
                row[A.StringTable.Get(0xd06)] = Path.GetDirectoryName(filepath);
                long length = new FileInfo(filepath).Length;
                // The size is stored in kilobytes with two decimals. For example, 1536 bytes gives
                // 1.5 and 1000 bytes gives 0.9765625, which becomes 0.98. decimal.Round rounds
                // halves to even, so 128 bytes, which is 0.125, becomes 0.12.
                decimal num2 = length / 1024m;
                num2 = decimal.Round(num2, 2);
                row[A.StringTable.Get(0x4265)] = num2;
                row[A.StringTable.Get(0x4272)] = new FileInfo(filepath).LastWriteTime;
                row[A.StringTable.Get(0x4283)] = new FileInfo(filepath).IsReadOnly;
                row[A.StringTable.Get(0x4296)] = (new FileInfo(filepath).Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
                row[A.StringTable.Get(0x42a3)] = (new FileInfo(filepath).Attributes & FileAttributes.NotContentIndexed) == FileAttributes.NotContentIndexed;
                row[A.StringTable.Get(0x42ba)] = (new FileInfo(filepath).Attributes & FileAttributes.System) == FileAttributes.System;
                row[A.StringTable.Get(0x42c7)] = true;
                row[A.StringTable.Get(0x41f3)] = selected_shellext;
                row[A.StringTable.Get(0x4256)] = encrypt;
                row[A.StringTable.Get(0x42d8)] = false;
                row[A.StringTable.Get(0xd13)] = false;
                row[A.StringTable.Get(0xd26)] = false;
                row[A.StringTable.Get(0x42f1)] = is_folder_file;
                row[A.StringTable.Get(0x42fc)] = false;
                // With no main form instance set, the row goes straight into MyDocs.LockTable.
                // Otherwise the form's AddTableRow takes it.
                if (Instance != null)
                {
                    Instance.AddTableRow(row);
                }
                else
                {
                    MyDocs.LockTable.Rows.Add(row);
                }
                return row;
            }
            catch
            {
                LockHelper.ErrorMsg = LockHelper.ErrorMsg + Localization.Translate(A.StringTable.Get(0x4345)) + A.StringTable.Get(0x4378) + filepath + A.StringTable.Get(0x437f);
            }
            return null;
        }

        /// <summary>
        /// Follows the AddFile pattern for a directory. It sets the folder column to true where
        /// AddFile sets it false, stores rename_folder and an empty string, and reads dates and
        /// attributes from DirectoryInfo. No size is written. An existing row gets only
        /// selected_shellext and rename_folder updated.
        /// </summary>
        public static DataRow AddFolder(string filepath, bool selected_shellext, bool rename_folder)
        {
            try
            {
                if (LockHelper.IsLockedFile(filepath))
                {
                    return null;
                }
                DataRow[] rowArray = MyDocs.LockTable.Select(A.StringTable.Get(0x423d) + MyDocs.Sanitize(filepath) + A.StringTable.Get(0x179));
                if (rowArray.Length > 0)
                {
                    if (rowArray[0] == null)
                    {
                        return null;
                    }
                    rowArray[0].BeginEdit();
                    rowArray[0][A.StringTable.Get(0x41f3)] = selected_shellext;
                    rowArray[0][A.StringTable.Get(0x42fc)] = rename_folder;
                    rowArray[0].Table.AcceptChanges();
                    rowArray[0].EndEdit();
                    return rowArray[0];
                }
                DataRow row = MyDocs.LockTable.NewRow();
                row[A.StringTable.Get(0x33c3)] = Path.GetFileName(filepath);
                row[A.StringTable.Get(0xbe2)] = filepath;
                row[A.StringTable.Get(0xd06)] = Path.GetDirectoryName(filepath);
                // A row added by this overload is never marked as a folder file, unlike the
                // six-argument overload.
                row[A.StringTable.Get(0x42f1)] = false;
                row[A.StringTable.Get(0xd26)] = true;
                row[A.StringTable.Get(0x42fc)] = rename_folder;
                row[A.StringTable.Get(0x4326)] = "";
                DirectoryInfo info = new DirectoryInfo(filepath);
                row[A.StringTable.Get(0x4272)] = info.LastWriteTime;
                row[A.StringTable.Get(0x4283)] = (info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                row[A.StringTable.Get(0x4296)] = (info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
                row[A.StringTable.Get(0x42ba)] = (info.Attributes & FileAttributes.System) == FileAttributes.System;
                row[A.StringTable.Get(0x42a3)] = (info.Attributes & FileAttributes.NotContentIndexed) == FileAttributes.NotContentIndexed;
                row[A.StringTable.Get(0x42c7)] = true;
                row[A.StringTable.Get(0x41f3)] = selected_shellext;
                row[A.StringTable.Get(0x4256)] = false;
                row[A.StringTable.Get(0x42d8)] = false;
                row[A.StringTable.Get(0xd13)] = false;
                if (Instance != null)
                {
                    Instance.AddTableRow(row);
                }
                else
                {
                    MyDocs.LockTable.Rows.Add(row);
                }
                return row;
            }
            catch
            {
                // Unlike AddFile, the message ends with the path and no closing string-table part.
                LockHelper.ErrorMsg = LockHelper.ErrorMsg + Localization.Translate(A.StringTable.Get(0x4382)) + A.StringTable.Get(0x4378) + filepath;
            }
            return null;
        }

        /// <summary>
        /// Differs from the three-argument AddFolder in two ways. It makes no IsLockedFile check
        /// and returns null for any folder whose name ends with a string-table suffix. It also
        /// stores is_folder_file as given.
        /// </summary>
        public static DataRow AddFolder(string filepath, bool selected_shellext, bool add_subdirs, bool is_folder_file, string locked_folder, bool rename_folder)
        {
            try
            {
                string skipSuffix = A.StringTable.Get(0x43b9);
                // Only the last path segment is tested, so a parent folder with the suffix does
                // not stop the add.
                if (Path.GetFileName(filepath).EndsWith(skipSuffix))
                {
                    return null;
                }
                DataRow[] rowArray = MyDocs.LockTable.Select(A.StringTable.Get(0x423d) + MyDocs.Sanitize(filepath) + A.StringTable.Get(0x179));
                if (rowArray.Length > 0)
                {
                    if (rowArray[0] == null)
                    {
                        return null;
                    }
                    rowArray[0].BeginEdit();
                    rowArray[0][A.StringTable.Get(0x41f3)] = selected_shellext;
                    rowArray[0][A.StringTable.Get(0x42fc)] = rename_folder;
                    rowArray[0].Table.AcceptChanges();
                    rowArray[0].EndEdit();
                    return rowArray[0];
                }
                DataRow row = MyDocs.LockTable.NewRow();
                row[A.StringTable.Get(0x33c3)] = Path.GetFileName(filepath);
                row[A.StringTable.Get(0xbe2)] = filepath;
                row[A.StringTable.Get(0xd06)] = Path.GetDirectoryName(filepath);
                row[A.StringTable.Get(0x42f1)] = is_folder_file;
                row[A.StringTable.Get(0xd26)] = true;
                row[A.StringTable.Get(0x42fc)] = rename_folder;
                row[A.StringTable.Get(0x4326)] = "";
                DirectoryInfo info = new DirectoryInfo(filepath);
                row[A.StringTable.Get(0x4272)] = info.LastWriteTime;
                row[A.StringTable.Get(0x4283)] = (info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                row[A.StringTable.Get(0x4296)] = (info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
                row[A.StringTable.Get(0x42ba)] = (info.Attributes & FileAttributes.System) == FileAttributes.System;
                row[A.StringTable.Get(0x42a3)] = (info.Attributes & FileAttributes.NotContentIndexed) == FileAttributes.NotContentIndexed;
                row[A.StringTable.Get(0x42c7)] = true;
                row[A.StringTable.Get(0x41f3)] = selected_shellext;
                row[A.StringTable.Get(0x4256)] = false;
                row[A.StringTable.Get(0x42d8)] = false;
                row[A.StringTable.Get(0xd13)] = false;
                if (Instance != null)
                {
                    Instance.AddTableRow(row);
                }
                else
                {
                    MyDocs.LockTable.Rows.Add(row);
                }
                return row;
            }
            catch
            {
                LockHelper.ErrorMsg = LockHelper.ErrorMsg + Localization.Translate(A.StringTable.Get(0x4382)) + A.StringTable.Get(0x4378) + filepath;
            }
            return null;
        }

        /// <summary>
        /// Shows only the grid columns whose DataPropertyName appears in the GridColumns setting.
        /// For example, a setting of two names joined by the separator leaves just those two
        /// columns visible. A setting that is empty or only whitespace shows every column.
        /// </summary>
        private void ApplyGridColumns()
        {
            string gridColumns = Settings.Default.GridColumns;
            string[] visibleColumns = gridColumns.Split(new string[] { A.StringTable.Get(0x4408) }, StringSplitOptions.RemoveEmptyEntries);
            bool showAll = false;
            if (Settings.Default.GridColumns.Trim() == string.Empty)
            {
                showAll = true;
            }
            // Widths and minimum widths are copied only on the first call. Later calls leave the
            // saved values alone, and the arrays keep the column count of that first call.
            if (this.columnWidths == null)
            {
                this.columnWidths = new int[this.dgFiles.Columns.Count];
                this.columnMinimumWidths = new int[this.dgFiles.Columns.Count];
                for (int i = 0; i < this.dgFiles.Columns.Count; i++)
                {
                    this.columnWidths[i] = this.dgFiles.Columns[i].Width;
                    this.columnMinimumWidths[i] = this.dgFiles.Columns[i].MinimumWidth;
                }
            }
            for (int j = 0; j < this.dgFiles.Columns.Count; j++)
            {
                bool visible = false;
                if (!showAll)
                {
                    for (int k = 0; k < visibleColumns.Length; k++)
                    {
                        // The match is exact and case-sensitive. A name in the setting that
                        // matches no DataPropertyName has no effect.
                        if (visibleColumns[k] == this.dgFiles.Columns[j].DataPropertyName)
                        {
                            visible = true;
                            break;
                        }
                    }
                }
                else
                {
                    visible = true;
                }
                this.dgFiles.Columns[j].Visible = visible;
            }
        }
    }
}
