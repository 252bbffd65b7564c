using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuickFileLocker
{
    public class frmAbout : CustomForm
    {
        private Label lblTitle;
        private Label lblVersion;
        private Button cmdOK;

        public frmAbout()
        {
            InitializeComponent();
            Text = "About " + A.Messages.AppTitle;
            lblTitle.Text = A.Messages.AppTitle;
            lblVersion.Text = "Version " + Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            lblVersion = new Label();
            cmdOK = new Button();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Location = new Point(12, 12);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(260, 20);
            // 
            // lblVersion
            // 
            lblVersion.Location = new Point(12, 40);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(260, 20);
            // 
            // cmdOK
            // 
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Image = body.check;
            cmdOK.ImageAlign = ContentAlignment.MiddleLeft;
            cmdOK.Location = new Point(197, 70);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(75, 23);
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            // 
            // frmAbout
            // 
            AcceptButton = cmdOK;
            CancelButton = cmdOK;
            ClientSize = new Size(284, 105);
            Controls.Add(lblTitle);
            Controls.Add(lblVersion);
            Controls.Add(cmdOK);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
