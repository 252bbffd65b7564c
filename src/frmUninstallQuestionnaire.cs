/*
 * Collects a removal reason in a dialog; OK unlocks all locked rows, then closes the dialog with
 * OK or exits the program.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuickFileLocker
{
    /// <summary>
    /// Asks why the program is removed. OK unlocks every locked file first, so nothing stays
    /// hidden once the program is gone.
    /// </summary>
    public class frmUninstallQuestionnaire : CustomForm
    {
        private readonly bool exitAfterUnlock;

        private Label lblReason;
        private ComboBox cbReason;
        private Button cmdOK;
        private Button cmdCancel;

        public frmUninstallQuestionnaire(bool exit_after_unlock)
        {
            InitializeComponent();
            exitAfterUnlock = exit_after_unlock;
            // Prefixes the designer title with the application title.
            Text = A.Messages.AppTitle + " - " + Text;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Unlocking runs before the result is set, so the caller sees OK only once it has
            // finished.
            frmCrashRecover.UnlockLockedRows();
            DialogResult = DialogResult.OK;
            // Set by the caller through the constructor; when true, the application quits right
            // after unlocking.
            if (exitAfterUnlock)
            {
                Application.Exit();
            }
        }

        private void InitializeComponent()
        {
            lblReason = new Label();
            cbReason = new ComboBox();
            cmdOK = new Button();
            cmdCancel = new Button();
            SuspendLayout();
            // 
            // lblReason
            // 
            lblReason.Location = new Point(12, 12);
            lblReason.Name = "lblReason";
            lblReason.Size = new Size(360, 20);
            lblReason.Text = "Why do you remove the program?";
            // 
            // cbReason
            // 
            cbReason.Items.AddRange(new object[] {
            "I no longer need it",
            "It is too hard to use",
            "It does not work as expected",
            "Other reason"});
            cbReason.Location = new Point(12, 38);
            cbReason.Name = "cbReason";
            cbReason.Size = new Size(360, 21);
            // 
            // cmdOK
            // 
            cmdOK.Image = body.check;
            cmdOK.ImageAlign = ContentAlignment.MiddleLeft;
            cmdOK.Location = new Point(216, 72);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(75, 23);
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            // 
            // cmdCancel
            // 
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Image = body.exit;
            cmdCancel.ImageAlign = ContentAlignment.MiddleLeft;
            cmdCancel.Location = new Point(297, 72);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmUninstallQuestionnaire
            // 
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(384, 107);
            Controls.Add(lblReason);
            Controls.Add(cbReason);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmUninstallQuestionnaire";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Uninstall";
            ResumeLayout(false);
        }
    }
}
