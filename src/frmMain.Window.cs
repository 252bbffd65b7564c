/*
 * Handles the main window's tray behaviour, a one-time password check on first activation, and row
 * additions to the lock table from any thread. The flags programClosing, programDeActive and
 * activatedAfterStart are shared between these handlers. Restoring from the tray sets
 * programClosing so the resize handler does not hide the window again. Setup work in SetupOnLoad
 * runs only after the password check passes.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace QuickFileLocker {
    public partial class frmMain : CustomForm {
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Setting WindowState below raises Resize, and this flag makes frmMain_Resize return
            // early so the restored window is not sent straight back to the tray; it is cleared
            // again once restoring is done.
            this.programClosing = true;
            this.programDeActive = false;
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.notifyIcon1.Visible = false;
            this.ShowInTaskbar = true;
            this.programClosing = false;
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (this.programClosing)
                return;

            if (this.WindowState == FormWindowState.Minimized)
            {
                // The window is hidden only when the MinimizeToTray setting is on and the tray
                // icon is not already showing.
                if (Properties.Settings.Default.MinimizeToTray && !this.notifyIcon1.Visible)
                {
                    this.Visible = false;
                    this.notifyIcon1.Visible = true;
                }
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The password prompt runs once, on the first activation while the form is visible and
            // programDeActive is false, because activatedAfterStart is set before any dialog
            // opens.
            if (this.activatedAfterStart)
                return;

            if (this.programDeActive)
                return;
            if (!this.Visible)
                return;

            this.activatedAfterStart = true;
            try
            {
                if (frmEncryptionPassword.AskForPassword)
                {
                    // A stored password equal to this fixed placeholder forces the user to choose
                    // a new password; cancelling either dialog exits the application.
                    if (Properties.Settings.Default.Password == "KeinPasswortVerwenden")
                    {
                        Holder.ShowMessage("QuickFileLocker wurde auf einen neuen Rechner übertragen.\r\nBitte legen Sie ein eigenes Passwort fest.");

                        frmChangePassword frm = new frmChangePassword(true);
                        if (frm.ShowDialog() != DialogResult.OK)
                        {
                            Application.Exit();
                            // Returning here keeps SetupOnLoad from running while the application
                            // exits.
                            return;
                        }
                    }
                    else
                    {
                        frmEncryptionPassword frmPSW = new frmEncryptionPassword();
                        if (frmPSW.ShowDialog() != DialogResult.OK)
                        {
                            Application.Exit();
                            return;
                        }
                    }
                    
                }
            }
            finally
            {
                // The finally block re-enables the form on every path, including the exit returns
                // and exceptions from the dialogs.
                this.Enabled = true;
            }

            SetupOnLoad();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }        

        private void ApplicationClosing(object sender, EventArgs e)
        {            
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
        }

        private void frmMain_Paint(object sender, PaintEventArgs e)
        {
        }

        public void AddTableRow(DataRow dr)
        {
            // On a non-UI thread the call is re-invoked on the form's thread with the same row,
            // and the original call returns.
            if (this.InvokeRequired)
            {
                RowAdderCallback dlg = new RowAdderCallback(AddTableRow);
                this.Invoke(dlg, new object[] { dr });
                return;
            }

            // Null rows are ignored, and AcceptChanges marks an added row as unchanged.
            if (dr != null)
            {
                MyDocs.LockTable.Rows.Add(dr);
                MyDocs.LockTable.AcceptChanges();
            }
        }
        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Grid data errors are swallowed so no exception is thrown.
            e.ThrowException = false;
        }

        private void cmdMnuDebugCrashRecover_Click(object sender, EventArgs e)
        {
            frmCrashRecover frmCC = new frmCrashRecover();
            frmCC.ShowDialog();
        }

        #region Windows Form Designer generated code        
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
    }
}
