using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuickFileLocker
{
    /// <summary>
    /// Lists the files the list still holds as locked, and unlocks them all on request.
    /// </summary>
    public class frmCrashRecover : CustomForm
    {
        private ListBox lstLocked;
        private Button cmdRecover;
        private Button cmdClose;

        public frmCrashRecover()
        {
            InitializeComponent();
            Text = A.Messages.AppTitle + " - " + Text;
        }

        /// <summary>
        /// Unlocks every locked row of the list and shows the result.
        /// </summary>
        internal static void UnlockLockedRows()
        {
            frmMain.ActionStopped = false;
            new LockHelper().UnlockFiles(new List<DataRow>(MyDocs.LockTable.Select("IsLocked = True")), false);
            string message = LockHelper.GetErrorMsg();
            if (message != string.Empty)
            {
                Holder.ShowMessage(message);
            }
        }

        private void FillList()
        {
            lstLocked.Items.Clear();
            foreach (DataRow row in MyDocs.LockTable.Select("IsLocked = True"))
            {
                lstLocked.Items.Add(row["ID"].ToString());
            }
        }

        private void frmCrashRecover_Load(object sender, EventArgs e)
        {
            FillList();
        }

        private void cmdRecover_Click(object sender, EventArgs e)
        {
            UnlockLockedRows();
            FillList();
        }

        private void InitializeComponent()
        {
            lstLocked = new ListBox();
            cmdRecover = new Button();
            cmdClose = new Button();
            SuspendLayout();
            // 
            // lstLocked
            // 
            lstLocked.Location = new Point(12, 12);
            lstLocked.Name = "lstLocked";
            lstLocked.Size = new Size(460, 200);
            // 
            // cmdRecover
            // 
            cmdRecover.Location = new Point(316, 222);
            cmdRecover.Name = "cmdRecover";
            cmdRecover.Size = new Size(75, 23);
            cmdRecover.Text = "Recover";
            cmdRecover.UseVisualStyleBackColor = true;
            cmdRecover.Click += new EventHandler(cmdRecover_Click);
            // 
            // cmdClose
            // 
            cmdClose.DialogResult = DialogResult.Cancel;
            cmdClose.Image = body.exit;
            cmdClose.ImageAlign = ContentAlignment.MiddleLeft;
            cmdClose.Location = new Point(397, 222);
            cmdClose.Name = "cmdClose";
            cmdClose.Size = new Size(75, 23);
            cmdClose.Text = "Close";
            cmdClose.UseVisualStyleBackColor = true;
            // 
            // frmCrashRecover
            // 
            CancelButton = cmdClose;
            ClientSize = new Size(484, 257);
            Controls.Add(lstLocked);
            Controls.Add(cmdRecover);
            Controls.Add(cmdClose);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCrashRecover";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Crash recover";
            Load += new EventHandler(frmCrashRecover_Load);
            ResumeLayout(false);
        }
    }
}
