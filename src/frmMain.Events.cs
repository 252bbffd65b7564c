/*
 * Handles the main window's user events: menu and context-menu clicks, the search box, drag and
 * drop, and grid selection. Most actions read the first or every selected row of dgFiles and then
 * start a process, pass on to the lock, unlock or Encryption handlers, or remove rows from
 * MyDocs.LockTable. The grid shows LockTable through a DataView whose row filter is rebuilt by the
 * search box, by a double click and by every selection change, so whichever of these runs last
 * decides which rows are visible. Context-menu items are switched on or off in ctxGrid_Opening,
 * from the row under the mouse, before their click handlers can run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Threading;

namespace QuickFileLocker
{
    public partial class frmMain : CustomForm
    {
        #region Column selection for DataGrid

        //Toggles the column belonging to the clicked menu item and saves the visible columns
        private void mnuColumn_Click(object sender,
            EventArgs e)
        {
            // Each column menu item carries in its Tag the DataPropertyName of the grid column it
            // controls.
            ToolStripMenuItem menuItem = (ToolStripMenuItem) sender;
            //Toggle the current state of the check mark
            if (menuItem.CheckState == CheckState.Unchecked)
            {
                // Only Checked and Unchecked flip; an Indeterminate item keeps its state, and the
                // columns below are then set to hidden.
                menuItem.CheckState = CheckState.Checked;
            }
            else if (menuItem.CheckState == CheckState.Checked)
            {
                menuItem.CheckState = CheckState.Unchecked;
            }
            string propertyName = menuItem.Tag.ToString();
            // Every column bound to that property follows the check mark, not just the first
            // match.
            for (int i = 0; i < dgFiles.Columns.Count; i++)
            {
                if (dgFiles.Columns[i].DataPropertyName == propertyName)
                {
                    dgFiles.Columns[i].Visible = menuItem.CheckState == CheckState.Checked;
                }
            }
            //Save the currently visible columns
            string visibleColumns = string.Empty;
            // Builds a pipe-separated list of visible property names in column order. For example,
            // visible Name and Path with Size hidden give "Name|Path"; no visible column gives an
            // empty string.
            for (int j = 0; j < dgFiles.Columns.Count; j++)
            {
                if (dgFiles.Columns[j].Visible)
                {
                    if (visibleColumns != string.Empty)
                    {
                        visibleColumns += "|";
                    }
                    visibleColumns += dgFiles.Columns[j].DataPropertyName;
                }
            }
            // The setting is assigned in memory here; the menu is closed after the change.
            Properties.Settings.Default.GridColumns = visibleColumns;
            ctxColumns.Visible = false;
        }

        //Filter the grid by the search text
        private void txtSearch_TextChanged(object sender,
            EventArgs e)
        {
            // The clear button shows only while there is search text.
            btnClearSearch.Visible = (txtSearch.Text != string.Empty);
            if (txtSearch.Text == string.Empty)
            {
                // A fresh view replaces the grid's DataSource on every keystroke. Directory rows
                // are always filtered out, with or without search text.
                DataView dataView = new DataView();
                dataView.Table = MyDocs.LockTable;
                dataView.RowFilter = "[Directory] = false";
                dgFiles.DataSource = dataView;
            }
            else
            {
                DataView dataView2 = new DataView();
                dataView2.Table = MyDocs.LockTable;
                // The text is matched anywhere in Name. For example, typing a'b gives "[Directory]
                // = false And [Name] LIKE '%a''b%'".
                dataView2.RowFilter = "[Directory] = false And [Name] LIKE '%" + EscapeLikeValue(txtSearch.Text) +
                                      "%'";
                dgFiles.DataSource = dataView2;
            }
            UpdateFileCount();
        }

        //Escapes a value for use inside a LIKE pattern of a row filter
        private static string EscapeLikeValue(string value)
        {
            // Null and empty input are returned as they are.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder builder = new StringBuilder();
            foreach (char c in value)
            {
                // Wildcard and bracket characters are wrapped in brackets so the LIKE filter
                // matches them literally, e.g. "50%" becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    // A single quote is doubled so it cannot end the quoted filter literal, e.g.
                    // "it's" becomes "it''s".
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        //Handle the click event to clear the search text box
        private void btnClearSearch_Click(object sender,
            EventArgs e)
        {
            btnClearSearch.Visible = false;
            // Emptying the box raises TextChanged, which restores the unfiltered directory-free
            // view and the file count.
            txtSearch.Text = "";
        }

        #endregion

        #region Handle events of menu strip

        //Open the vendor home page
        private void mnuVendorHome_Click(object sender,
            EventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it in the default browser.
            Process.Start("http://www.vendor.example");
        }

        //Open the product home page
        private void mnuProductHome_Click(object sender,
            EventArgs e)
        {
            Process.Start("http://www.homepage.example");
        }

        //Show the about dialog
        private void mnuAbout_Click(object sender,
            EventArgs e)
        {
            //Show the dialog box
            frmAbout frmAbout = new frmAbout();
            frmAbout.ShowDialog();
        }

        //Performs a system check of the installation
        private void mnuSystemCheck_Click(object sender,
            EventArgs e)
        {
            //Set syscheck parameters
            Process process = new Process();
            ProcessStartInfo startInfo = process.StartInfo;
            // Runs the command file from the application folder with the SYSCHECK argument.
            startInfo.FileName = Application.StartupPath + "\\TB.LLK.FSO.cmd";
            startInfo.Arguments = "SYSCHECK";
            //Run the system check
            process.Start();
            //Wait for the process to terminate
            Thread.Sleep(300);
            // Polls until the script ends while pumping window messages, so the form keeps
            // repainting during the check. ExitCode can only be read once the process has exited.
            while (!process.HasExited)
            {
                Application.DoEvents();
            }
            //Verify syscheck passed otherwise display error message.
            if (process.ExitCode != 0)
            {
                // Any nonzero exit code counts as a failed check; zero shows nothing.
                Holder.ShowError("System Check failed. Ensure the application is properly unblocked.");
            }
        }

        //Starts the Unlocker process application
        private void mnuUnlocker_Click(object sender,
            EventArgs e)
        {
            Process.Start(Application.StartupPath + "\\Utils\\UnlockSetup.exe");
        }

        //Open the user registration web page
        private void mnuRegister_Click(object sender,
            EventArgs e)
        {
            Process.Start(Holder.RegistrationUrl);
        }

        #endregion

        #region Handle events of the context menu strip

        //Uninstalls 
        private void mnuUninstall_Click(object sender,
            EventArgs e)
        {
            //Show the uninstall questionnaire
            frmUninstallQuestionnaire frmUninstallQuestionnaire = new frmUninstallQuestionnaire(false);
            frmUninstallQuestionnaire.ShowDialog();
        }

        /// <summary>
        /// This handler and the four after it pass the click straight to the matching Encryption
        /// method without reading the grid or settings here.
        /// </summary>
        private void mnuFormsEncryptFiles_Click(object sender,
            EventArgs e)
        {
            Encryption.FormsEncryptFiles();
        }

        private void mnuSelectEncrypt_Click(object sender,
            EventArgs e)
        {
            Encryption.FormsSelectEncrypt();
        }

        private void mnuSelectProtected_Click(object sender,
            EventArgs e)
        {
            Encryption.FormsSelectProtected();
        }

        private void mnuSelectDecrypt_Click(object sender,
            EventArgs e)
        {
            Encryption.FormsSelectDecrypt();
        }

        private void mnuOpenLLK_Click(object sender,
            EventArgs e)
        {
            Encryption.FormsOpenLLK();
        }

        #endregion

        #region Data Grid Event Handlers

        //Handles locking the selected files in the data grid
        private void ctxLock_Click(object sender,
            EventArgs e)
        {
            // Right-click actions do nothing without a selection; otherwise they reuse the toolbar
            // handlers, which take no sender or event data here.
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            btnLockFile_Click(null, null);
        }

        //Handles unlocking the selected files in the data grid
        private void ctxUnlock_Click(object sender,
            EventArgs e)
        {
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            btnUnlockFile_Click(null, null);
        }

        private void ctxSetDir_Click(object sender,
            EventArgs e)
        {
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            // Marks the Dir cell of every selected row before the lock runs, so the lock handler
            // sees those rows flagged.
            for (int i = 0; i < dgFiles.SelectedRows.Count; i++)
            {
                dgFiles.SelectedRows[i].Cells["Dir"].Value = true;
            }
            btnLockFile_Click(null, null);
        }

        //Open up a selected file
        private void ctxOpenFile_Click(object sender,
            EventArgs e)
        {
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            // The file is unlocked first. It is opened only if LockHelper.ErrorMsg is still empty
            // after the unlock, so a failed unlock does not launch the file.
            btnUnlockFile_Click(null, null);
            string path = dgFiles.SelectedRows[0].Cells["Path"].Value.ToString();
            if (LockHelper.ErrorMsg == string.Empty)
            {
                Process.Start(path);
            }
        }

        private void ctxProperties_Click(object sender,
            EventArgs e)
        {
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            string fileName = dgFiles.SelectedRows[0].Cells["Path"].Value.ToString();
            // Directory rows use SubstitutionPath instead of Path. IsDir is compared through its
            // text form, so only a value whose text is "True" counts.
            if (dgFiles.SelectedRows[0].Cells["IsDir"].Value.ToString() == bool.TrueString)
            {
                fileName = dgFiles.SelectedRows[0].Cells["SubstitutionPath"].Value.ToString();
            }
            // Starts rundll32 with shell32's Options_RunDLL entry point, followed by the chosen
            // path as arguments.
            string args = string.Format("shell32.dll,Options_RunDLL 12 {0}", fileName);
            Process.Start(new ProcessStartInfo
            {
                FileName = "rundll32.exe",
                UseShellExecute = true,
                Arguments = args
            });
        }

        //Open up the selected path
        private void ctxOpenFolder_Click(object sender,
            EventArgs e)
        {
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            // Only the first selected row is opened, and its Path is handed to the shell.
            string path = dgFiles.SelectedRows[0].Cells["Path"].Value.ToString();
            Process.Start(path);
        }

        private void ctxGrid_Opening(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            //check if we clicked on empty cell and if yes don't show the context menu&cancel the event so we dont get the error
            Point point = dgFiles.PointToClient(new Point(MousePosition.X, MousePosition.Y));
            // MousePosition is in screen coordinates and is converted to grid coordinates for the
            // hit test. A click on empty grid area or on the column header gives a negative
            // RowIndex and cancels the menu.
            DataGridView.HitTestInfo hitTestInfo = dgFiles.HitTest(point.X, point.Y);
            if (hitTestInfo.RowIndex >= 0)
            {
                // Over the row header the column index is -1; the row's first shown cell is taken.
                dgFiles.CurrentCell = dgFiles.Rows[hitTestInfo.RowIndex].Cells[hitTestInfo.ColumnIndex >= 0 ? hitTestInfo.ColumnIndex : dgFiles.Columns.Cast<DataGridViewColumn>().First(column => column.Visible).Index];
                // Marks the row under the mouse as selected so the click handlers act on it; rows
                // that were already selected stay selected.
                dgFiles.Rows[hitTestInfo.RowIndex].Selected = true;
                //Adjust directory dependent enable disable options
                if ((bool)dgFiles.Rows[hitTestInfo.RowIndex].Cells["IsDir"].Value == false)
                {
                    // File rows can be opened and have their path copied; directory rows can be
                    // set as directory or opened as a folder. The two sets are mutually exclusive.
                    ctxSetDir.Enabled = false;
                    ctxOpenFolder.Enabled = false;
                    ctxOpenFile.Enabled = true;
                    ctxCopyPath.Enabled = true;
                }
                else
                {
                    ctxSetDir.Enabled = true;
                    ctxOpenFolder.Enabled = true;
                    ctxOpenFile.Enabled = false;
                    ctxCopyPath.Enabled = false;
                }
                //Adjust Decrypt enable disable options
                if ((bool)dgFiles.Rows[hitTestInfo.RowIndex].Cells["Encrypted"].Value == false)
                {
                    // Decrypt is offered only for rows whose Encrypted cell is true.
                    ctxDecrypt.Enabled = false;
                }
                else
                {
                    ctxDecrypt.Enabled = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        //Handle removing the selected entries from the list
        private void ctxRemove_Click(object sender,
            EventArgs e)
        {
            // The selected rows are copied first because removing bound table rows changes
            // SelectedRows while it is being walked.
            List<DataGridViewRow> list = new List<DataGridViewRow>();
            bool anyDirectory = false;
            for (int i = 0; i < dgFiles.SelectedRows.Count; i++)
            {
                list.Add(dgFiles.SelectedRows[i]);
                bool isDirectory = (bool) dgFiles.SelectedRows[i].Cells["IsDir"].Value;
                if (isDirectory)
                {
                    anyDirectory = true;
                }
            }
            // A prompt appears only when at least one selected row is a directory. Cancel changes
            // nothing. Yes removes only the directory rows. No removes every selected row.
            if (anyDirectory)
            {
                DialogResult dialogResult =
                    Holder.QuestionYesNoCancel(
                        Localization.Translate("Are you sure you want to remove the directory alone?") + Environment.NewLine +
                        Localization.Translate("Cancel: Return Without Changes or Yes: Remove But Keep Physically, No: Remove and Known Physical Status."),
                        Localization.Translate(" LLK Directory Lock Removal "));
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
                if (dialogResult == DialogResult.Yes)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        bool isDirectory = (bool) list[j].Cells["IsDir"].Value;
                        if (isDirectory)
                        {
                            DataRowView dataRowView = (DataRowView) list[j].DataBoundItem;
                            DataRow row = dataRowView.Row;
                            bool include = (bool) row["Include"];
                            string path = row["Path"].ToString();
                            if (include)
                            {
                                // For an included directory, every other row whose ParentDir
                                // equals this Path is removed too. The [Path] <> test keeps the
                                // row itself out of that set; it is removed after its children.
                                DataRow[] array =
                                    MyDocs.LockTable.Select(
                                        "[Path] <> '" + MyDocs.Sanitize(path) + "' AND [ParentDir] = '" +
                                        MyDocs.Sanitize(path) + "'");
                                for (int k = 0; k < array.Length; k++)
                                {
                                    // A row may already be gone, removed as a child of an earlier
                                    // selected directory, so membership is checked before each
                                    // removal.
                                    if (MyDocs.LockTable.Rows.IndexOf(array[k]) >= 0)
                                    {
                                        MyDocs.LockTable.Rows.Remove(array[k]);
                                    }
                                }
                            }
                            if (MyDocs.LockTable.Rows.IndexOf(row) >= 0)
                            {
                                MyDocs.LockTable.Rows.Remove(row);
                            }
                        }
                    }
                    // Yes leaves the selected file rows in the table; only directory rows and the
                    // children of included ones are removed.
                    return;
                }
                if (dialogResult == DialogResult.No)
                {
                    // No behaves like the no-directory case below: every selected row is removed,
                    // with the children of included rows.
                    for (int l = 0; l < list.Count; l++)
                    {
                        DataRowView dataRowView2 = (DataRowView) list[l].DataBoundItem;
                        DataRow row2 = dataRowView2.Row;
                        bool include = (bool) row2["Include"];
                        string path2 = row2["Path"].ToString();
                        if (include)
                        {
                            DataRow[] array2 =
                                MyDocs.LockTable.Select(
                                    "[Path] <> '" + MyDocs.Sanitize(path2) + "' AND [ParentDir] = '" +
                                    MyDocs.Sanitize(path2) + "'");
                            for (int m = 0; m < array2.Length; m++)
                            {
                                if (MyDocs.LockTable.Rows.IndexOf(array2[m]) >= 0)
                                {
                                    MyDocs.LockTable.Rows.Remove(array2[m]);
                                }
                            }
                        }
                        if (MyDocs.LockTable.Rows.IndexOf(row2) >= 0)
                        {
                            MyDocs.LockTable.Rows.Remove(row2);
                        }
                    }
                    return;
                }
            }
            else
            {
                for (int n = 0; n < list.Count; n++)
                {
                    DataRowView dataRowView3 = (DataRowView) list[n].DataBoundItem;
                    DataRow row3 = dataRowView3.Row;
                    bool include = (bool) row3["Include"];
                    string path3 = row3["Path"].ToString();
                    if (include)
                    {
                        DataRow[] array3 =
                            MyDocs.LockTable.Select("[Path] <> '" + MyDocs.Sanitize(path3) + "' AND [ParentDir] = '" +
                                                        MyDocs.Sanitize(path3) + "'");
                        for (int num = 0; num < array3.Length; num++)
                        {
                            if (MyDocs.LockTable.Rows.IndexOf(array3[num]) >= 0)
                            {
                                MyDocs.LockTable.Rows.Remove(array3[num]);
                            }
                        }
                    }
                    if (MyDocs.LockTable.Rows.IndexOf(row3) >= 0)
                    {
                        MyDocs.LockTable.Rows.Remove(row3);
                    }
                }
            }
        }

        private void ctxCopyPath_Click(object sender,
            EventArgs e)
        {
            if (dgFiles.SelectedRows.Count == 0)
            {
                return;
            }
            // Copies the SubstitutionPath of the first selected row, not its Path. The clipboard
            // is cleared before the text is set.
            string path = dgFiles.SelectedRows[0].Cells["SubstitutionPath"].Value.ToString();
            Clipboard.Clear();
            Clipboard.SetText(path);
        }

        #endregion

        #region Handle the form dragging event

        //Handle dropping files and folders onto this form
        private void frmMain_DragDrop(object sender,
            DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // A drop can mix files and folders. Paths that are neither an existing file nor an
                // existing directory are skipped without a message.
                string[] array = (string[]) e.Data.GetData(DataFormats.FileDrop);
                // Errors are cleared first so the message after the loop reports only this drop.
                LockHelper.ErrorMsg = "";
                // The row count before the drop marks where the rows added by this drop begin, for
                // the selection step below.
                int count = dgFiles.Rows.Count;
                try
                {
                    //Set the cursor to the wait state
                    Cursor = Cursors.WaitCursor;
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (File.Exists(array[i]))
                        {
                            AddFile(array[i]);
                        }
                        else if (Directory.Exists(array[i]))
                        {
                            bool doNotRenameFolder = false;
                            // 0 renames folders, 1 asks once for each dropped folder, and 2
                            // does not. Answering Yes means rename.
                            if (Properties.Settings.Default.DoNotRenameFolder == 0)
                            {
                                // A setting outside 0 to 2 leaves the flag false, so folders are
                                // renamed.
                                doNotRenameFolder = false;
                            }
                            else if (Properties.Settings.Default.DoNotRenameFolder == 2)
                            {
                                doNotRenameFolder = true;
                            }
                            else if (Properties.Settings.Default.DoNotRenameFolder == 1)
                            {
                                DialogResult dialogResult =
                                    Holder.QuestionYesNo(Localization.Translate("Rename Surplus Folders?"), Localization.Translate(" LLK Rename Surplus Folders? "));
                                doNotRenameFolder = (dialogResult == DialogResult.No);
                            }
                            // AddFolder takes a rename flag, so the stored "do not rename" answer
                            // is negated.
                            AddFolder(array[i], false, !doNotRenameFolder);
                            AddFolder(array[i], false, !doNotRenameFolder);
                        }
                    }
                    if (LockHelper.ErrorMsg != string.Empty)
                    {
                        Holder.ShowMessage(LockHelper.ErrorMsg);
                    }
                    // Refresh runs before the new rows are selected so the grid already holds
                    // them. For example, 5 rows before and 8 after selects rows 5, 6 and 7 and
                    // scrolls row 5 to the top.
                    btnRefresh_Click(null, null);
                    //Select all files added
                    for (int j = count; j < dgFiles.Rows.Count; j++)
                    {
                        dgFiles.Rows[j].Selected = true;
                        if (j == count)
                        {
                            dgFiles.FirstDisplayedScrollingRowIndex = dgFiles.Rows[j].Index;
                        }
                    }
                    //Force repaint of the data grid
                    dgFiles.Invalidate();
                    dgFiles.Refresh();
                    UpdateFileCount();
                }
                finally
                {
                    //Restore the cursor to the normal state.
                    Cursor = null;
                }
            }
        }

        //Handle dragging files over this form and setting drag effect to all
        private void frmMain_DragEnter(object sender,
            DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // Only file-drop data is accepted; any other data gets the None effect and cannot
                // be dropped.
                draggingFiles = true;
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        //Handle dragging files into this form
        private void frmMain_DragOver(object sender,
            DragEventArgs e)
        {
            draggingFiles = true;
            // Copy is shown only when the source allows it; otherwise the effect chosen at
            // DragEnter stays.
            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        //Handle opening the program settings
        private void mnuOptions_Click(object sender,
            EventArgs e)
        {
            //Show the options dialog box
            frmOptions frmOptions = new frmOptions();
            frmOptions.ShowDialog();
        }

        // Handle the double click of the cell
        private void dgFiles_CellDoubleClick(object sender,
            DataGridViewCellEventArgs e)
        {
            if (dgFiles.SelectedRows.Count > 0)
            {
                // Under Mono this also runs while a selected row is being removed, when its cell
                // has no value left; such a row counts as not encrypted.
                bool encrypted = true.Equals(dgFiles.SelectedRows[0].Cells["Encrypted"].Value);
                if (encrypted)
                {
                    string path = dgFiles.SelectedRows[0].Cells["Path"].Value.ToString();
                    // The search text is set first: its TextChanged handler installs a Name
                    // filter, which the ParentDir view below then replaces, so the folder contents
                    // are what stays shown.
                    txtSearch.Text = path;
                    DataView dataView = new DataView();
                    dataView.Table = MyDocs.LockTable;
                    // Shows the rows whose ParentDir is the encrypted entry's Path, i.e. the
                    // entries listed under it; directory rows are not filtered out here.
                    dataView.RowFilter = "[ParentDir] = '" + MyDocs.Sanitize(path) + "'";
                    dgFiles.DataSource = dataView;
                    UpdateFileCount();
                }
            }
        }

        //Handle selection change of the datagrid of files
        private void dgFiles_SelectionChanged(object sender, EventArgs e)
        {
            // The handler ignores its arguments, so every selection change runs the same
            // encrypted-row check and may switch the grid to that entry's contents.
            dgFiles_CellDoubleClick(null, null);
        }

        #endregion
    }
}
