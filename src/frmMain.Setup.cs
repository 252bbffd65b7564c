using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuickFileLocker.Properties;

namespace QuickFileLocker
{
    public partial class frmMain : CustomForm
    {
        public static frmMain Instance;
        // Set by the progress form's Stop button; each action clears it before it starts.
        public static bool ActionStopped;

        public KeyboardHook hook;
        private readonly string[] explorerPaths;
        private bool programClosing;
        private bool programDeActive;
        private bool activatedAfterStart;
        // Set once the stored list is loaded; until then closing must not overwrite it.
        private bool listLoaded;

        private const int WM_HOTKEY = 0x0312;
        public event EventHandler<KeyPressedEventArgs> KeyPressed;

        // Modifiers, keys and registered flags of hotkeys 1 (show/hide), 2 (lock) and 3 (unlock).
        private ModifierKeys hotKey1Modifier;
        private ModifierKeys hotKey2Modifier;
        private ModifierKeys hotKey3Modifier;
        private Keys hotKey1Key;
        private Keys hotKey2Key;
        private Keys hotKey3Key;
        private bool hotKey1Registered;
        private bool hotKey2Registered;
        private bool hotKey3Registered;

        // Column widths and minimum widths captured by ApplyGridColumns.
        private int[] columnWidths;
        private int[] columnMinimumWidths;
        // Set while files are dragged over the window.
        private bool draggingFiles;

        /// <param name="paths">The paths the file manager sent, without the action.</param>
        public frmMain(string[] paths)
        {
            InitializeComponent();
            Instance = this;
            explorerPaths = paths;
            hook = new KeyboardHook(this);
            KeyPressed += hook_KeyPressed;
            Application.ApplicationExit += ApplicationClosing;
            foreach (DataGridViewColumn column in dgFiles.Columns)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(column.HeaderText);
                item.Tag = column.DataPropertyName;
                item.Click += mnuColumn_Click;
                ctxColumns.Items.Add(item);
            }
        }

        /// <summary>
        /// Runs once the password is accepted: loads the list, restores the window, registers the
        /// hotkeys and carries out what the file manager asked for.
        /// </summary>
        private void SetupOnLoad()
        {
            WaitAndLoadFileList();
            listLoaded = true;
            if (Settings.Default.Width > 0 && Settings.Default.Height > 0)
            {
                Bounds = new Rectangle(Settings.Default.Left, Settings.Default.Top, Settings.Default.Width, Settings.Default.Height);
            }
            if (Settings.Default.Maximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            txtSearch_TextChanged(null, null);
            ApplyGridColumns();
            if (Settings.Default.HK1Enable)
            {
                RegisterHotKey1();
            }
            if (Settings.Default.HK2Enable)
            {
                RegisterHotKey2();
            }
            if (Settings.Default.HK3Enable)
            {
                RegisterHotKey3();
            }
            if (Settings.Default.StartMinimized)
            {
                WindowState = FormWindowState.Minimized;
            }
            if (Settings.Default.StealthMode)
            {
                ShowInTaskbar = false;
                notifyIcon1.Visible = false;
            }
            CarryOutExplorerRequest();
        }

        /// <summary>
        /// Carries out what the file manager asked for: the requested rows alone are ticked, then
        /// locked or unlocked as the buttons do.
        /// </summary>
        private void CarryOutExplorerRequest()
        {
            LockHelper.LockActionShellExt action = LockHelper.LockActionFromWindowsExplorer;
            if (action == LockHelper.LockActionShellExt.Lock || action == LockHelper.LockActionShellExt.Unlock || action == LockHelper.LockActionShellExt.UnlockFolder)
            {
                if (explorerPaths.Length > 0)
                {
                    new LockHelper().ExecuteFromWindowsExplorer(explorerPaths, action);
                    foreach (DataRow row in MyDocs.LockTable.Rows)
                    {
                        row["Lock"] = Array.IndexOf(explorerPaths, row["ID"].ToString()) >= 0;
                    }
                }
                // The list may have been read anew into another table.
                txtSearch_TextChanged(null, null);
                if (action == LockHelper.LockActionShellExt.Lock)
                {
                    btnLockFile_Click(null, null);
                }
                else
                {
                    btnUnlockFile_Click(null, null);
                }
            }
            else if (action == LockHelper.LockActionShellExt.UnlockOpen)
            {
                RunWithProgress(UnlockAndOpenShellSelection);
            }
            else if (explorerPaths.Length > 0)
            {
                HandleExplorerRequest(explorerPaths);
            }
        }

        /// <summary>
        /// Runs a lock or unlock action with the progress form shown, then reports the result.
        /// </summary>
        private void RunWithProgress(Action<frmProgress> action)
        {
            ActionStopped = false;
            LockHelper.ErrorMsg = "";
            frmProgress progress = new frmProgress(this);
            progress.Show(this);
            action(progress);
            progress.Close();
            string message = LockHelper.GetErrorMsg();
            if (!ActionStopped && message != string.Empty)
            {
                Holder.ShowMessage(message);
            }
            btnRefresh_Click(null, null);
        }

        private void btnLockFile_Click(object sender, EventArgs e)
        {
            RunWithProgress(progress =>
            {
                // The worker changes the listed rows on its own thread, so the grid lets go of
                // them meanwhile.
                object view = dgFiles.DataSource;
                dgFiles.DataSource = null;
                bwLock_DoWork(progress);
                dgFiles.DataSource = view;
            });
        }

        private void btnUnlockFile_Click(object sender, EventArgs e)
        {
            DataRow[] ticked = MyDocs.LockTable.Select("Lock = True");
            RunWithProgress(bwUnlock_DoWork);
            if (Settings.Default.RemoveUnlock)
            {
                foreach (DataRow row in ticked)
                {
                    if (row.RowState != DataRowState.Detached && !(bool)row["IsLocked"])
                    {
                        MyDocs.LockTable.Rows.Remove(row);
                    }
                }
                UpdateFileCount();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            dgFiles.Refresh();
            UpdateFileCount();
        }

        private void bwLock_DoWork(object sender, DoWorkEventArgs e)
        {
            new LockHelper().LockFilesFolders((List<DataRow>)e.Argument);
        }

        private void bwAddFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (string path in (string[])e.Argument)
            {
                AddFile(path);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (frmProgress.Instance != null)
            {
                frmProgress.Instance.progressBar1.PerformStep();
            }
        }

        internal void tsmiShow_Click(object sender, EventArgs e)
        {
            notifyIcon1_DoubleClick(sender, e);
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuChangePassword_Click(object sender, EventArgs e)
        {
            frmChangePassword frm = new frmChangePassword(false);
            frm.ShowDialog();
        }

        private void mnuColumns_DropDownOpening(object sender, EventArgs e)
        {
            // One item a column, in the grid's order.
            for (int i = 0; i < dgFiles.Columns.Count; i++)
            {
                ((ToolStripMenuItem)ctxColumns.Items[i]).Checked = dgFiles.Columns[i].Visible;
            }
        }

        /// <summary>
        /// Offers to lock the ticked files, then keeps the list, the window placement and the
        /// settings for the next start.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (listLoaded)
            {
                if (Settings.Default.AskForLockOnExit &&
                    Holder.QuestionYesNo(Localization.Translate("Lock the ticked files before closing?"), A.Messages.AppTitle) == DialogResult.Yes)
                {
                    btnLockFile_Click(null, null);
                }
                StringWriter writer = new StringWriter();
                MyDocs.LockTable.WriteXml(writer, XmlWriteMode.WriteSchema);
                File.WriteAllText(MyDocs.appdir + @"\lockhistory", A.Crypto.Encrypt(writer.ToString(), MyDocs.ListKey));
            }
            Settings.Default.Maximized = WindowState == FormWindowState.Maximized;
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.Left = Left;
                Settings.Default.Top = Top;
                Settings.Default.Width = Width;
                Settings.Default.Height = Height;
            }
            Settings.Default.Save();
        }
    }
}
