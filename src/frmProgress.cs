/*
 * Shows a progress bar and a Stop button while a lock, unlock or add action runs. The constructor
 * publishes the form in the static Instance field, so worker progress handlers can find it and
 * step the bar. Stop only raises frmMain.ActionStopped, which the main form clears before each
 * action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuickFileLocker
{
    /// <summary>
    /// Shows the progress of a lock, unlock or add action; Stop asks the action to end early.
    /// </summary>
    public class frmProgress : CustomForm
    {
        /// <summary>
        /// The main form's progress handler steps the bar only while this is not null.
        /// </summary>
        public static frmProgress Instance;

        public ProgressBar progressBar1;
        private Button btnStop;

        public frmProgress(frmMain owner)
        {
            InitializeComponent();
            Owner = owner;
            Instance = this;
        }

        public void SetMarquee()
        {
            progressBar1.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Called from the lock worker too, so the change is made on the form's thread.
        /// </summary>
        public void SetContinuous(int maximum)
        {
            // Invoke blocks the calling worker until the form's thread has applied the new style
            // and maximum.
            if (InvokeRequired)
            {
                Invoke(new Action<int>(SetContinuous), maximum);
                return;
            }
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Maximum = maximum;
            progressBar1.Value = 0;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The running action must check this flag itself; the main form then skips its error
            // report.
            frmMain.ActionStopped = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cleared only if it still points at this form, so closing an older window leaves a
            // newer one reachable.
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            progressBar1 = new ProgressBar();
            btnStop = new Button();
            SuspendLayout();
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(12, 12);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(300, 23);
            progressBar1.Step = 1;
            // 
            // btnStop
            // 
            btnStop.Location = new Point(237, 45);
            btnStop.Name = "btnStop";
            btnStop.Size = new Size(75, 23);
            btnStop.Text = "Stop";
            btnStop.UseVisualStyleBackColor = true;
            btnStop.Click += new EventHandler(btnStop_Click);
            // 
            // frmProgress
            // 
            ClientSize = new Size(324, 80);
            Controls.Add(progressBar1);
            Controls.Add(btnStop);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmProgress";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Please wait";
            ResumeLayout(false);
        }
    }
}
