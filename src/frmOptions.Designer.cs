namespace QuickFileLocker
{
    public partial class frmOptions
    {
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.TabControl tcMain;
        private global::System.Windows.Forms.TabPage tpMainSettings;
        private global::System.Windows.Forms.TabPage tpHotkeys;
        private global::System.Windows.Forms.Button btnCancel;
        private global::System.Windows.Forms.Button btnOK;
        private global::System.Windows.Forms.Button btnCheckShellExt;
        private global::System.Windows.Forms.Button btnRegisterShellExt;
        private global::System.Windows.Forms.CheckBox cbRemoveUnlock;
        private global::System.Windows.Forms.CheckBox cbAskForSubdirs;
        private global::System.Windows.Forms.CheckBox cbStealth;
        private global::System.Windows.Forms.GroupBox gbEnclosingFolder;
        private global::System.Windows.Forms.RadioButton rbAlwaysRename;
        private global::System.Windows.Forms.RadioButton rbAsk;
        private global::System.Windows.Forms.RadioButton rbNeverRename;
        private global::System.Windows.Forms.GroupBox groupBox3;
        private global::System.Windows.Forms.ComboBox cbHotkeyUnlock;
        private global::System.Windows.Forms.CheckBox cbHK3Windows;
        private global::System.Windows.Forms.CheckBox cbHK3Shift;
        private global::System.Windows.Forms.CheckBox cbHK3Alt;
        private global::System.Windows.Forms.CheckBox cbHK3Ctrl;
        private global::System.Windows.Forms.GroupBox groupBox4;
        private global::System.Windows.Forms.ComboBox cbHotkeyLock;
        private global::System.Windows.Forms.CheckBox cbHK2Windows;
        private global::System.Windows.Forms.CheckBox cbHK2Shift;
        private global::System.Windows.Forms.CheckBox cbHK2Alt;
        private global::System.Windows.Forms.CheckBox cbHK2Ctrl;
        private global::System.Windows.Forms.GroupBox groupBox5;
        private global::System.Windows.Forms.ComboBox cbHotkeyToggle;
        private global::System.Windows.Forms.CheckBox cbHK1Windows;
        private global::System.Windows.Forms.CheckBox cbHK1Shift;
        private global::System.Windows.Forms.CheckBox cbHK1Alt;
        private global::System.Windows.Forms.CheckBox cbHK1Ctrl;
        private global::System.Windows.Forms.CheckBox cbMinToTray;
        private global::System.Windows.Forms.CheckBox cbStartMinimized;
        private global::System.Windows.Forms.CheckBox cbLockAllOnStartup;
        private global::System.Windows.Forms.CheckBox cbAskForPassword;
        private global::System.Windows.Forms.CheckBox cbShowMessageOnSuccess;
        private global::System.Windows.Forms.CheckBox cbHideLockedFiles;
        private global::System.Windows.Forms.CheckBox cbHK3Enable;
        private global::System.Windows.Forms.CheckBox cbHK2Enable;
        private global::System.Windows.Forms.CheckBox cbHK1Enable;
        private global::System.Windows.Forms.CheckBox cbAskForLockOnExit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.btnOK = new global::System.Windows.Forms.Button();
            this.tcMain = new global::System.Windows.Forms.TabControl();
            this.tpMainSettings = new global::System.Windows.Forms.TabPage();
            this.cbAskForLockOnExit = new global::System.Windows.Forms.CheckBox();
            this.cbHideLockedFiles = new global::System.Windows.Forms.CheckBox();
            this.cbShowMessageOnSuccess = new global::System.Windows.Forms.CheckBox();
            this.cbAskForPassword = new global::System.Windows.Forms.CheckBox();
            this.cbLockAllOnStartup = new global::System.Windows.Forms.CheckBox();
            this.cbStartMinimized = new global::System.Windows.Forms.CheckBox();
            this.cbMinToTray = new global::System.Windows.Forms.CheckBox();
            this.gbEnclosingFolder = new global::System.Windows.Forms.GroupBox();
            this.rbAlwaysRename = new global::System.Windows.Forms.RadioButton();
            this.rbAsk = new global::System.Windows.Forms.RadioButton();
            this.rbNeverRename = new global::System.Windows.Forms.RadioButton();
            this.cbStealth = new global::System.Windows.Forms.CheckBox();
            this.btnCheckShellExt = new global::System.Windows.Forms.Button();
            this.btnRegisterShellExt = new global::System.Windows.Forms.Button();
            this.cbRemoveUnlock = new global::System.Windows.Forms.CheckBox();
            this.cbAskForSubdirs = new global::System.Windows.Forms.CheckBox();
            this.tpHotkeys = new global::System.Windows.Forms.TabPage();
            this.groupBox3 = new global::System.Windows.Forms.GroupBox();
            this.cbHK3Enable = new global::System.Windows.Forms.CheckBox();
            this.cbHotkeyUnlock = new global::System.Windows.Forms.ComboBox();
            this.cbHK3Windows = new global::System.Windows.Forms.CheckBox();
            this.cbHK3Shift = new global::System.Windows.Forms.CheckBox();
            this.cbHK3Alt = new global::System.Windows.Forms.CheckBox();
            this.cbHK3Ctrl = new global::System.Windows.Forms.CheckBox();
            this.groupBox4 = new global::System.Windows.Forms.GroupBox();
            this.cbHK2Enable = new global::System.Windows.Forms.CheckBox();
            this.cbHotkeyLock = new global::System.Windows.Forms.ComboBox();
            this.cbHK2Windows = new global::System.Windows.Forms.CheckBox();
            this.cbHK2Shift = new global::System.Windows.Forms.CheckBox();
            this.cbHK2Alt = new global::System.Windows.Forms.CheckBox();
            this.cbHK2Ctrl = new global::System.Windows.Forms.CheckBox();
            this.groupBox5 = new global::System.Windows.Forms.GroupBox();
            this.cbHK1Enable = new global::System.Windows.Forms.CheckBox();
            this.cbHotkeyToggle = new global::System.Windows.Forms.ComboBox();
            this.cbHK1Windows = new global::System.Windows.Forms.CheckBox();
            this.cbHK1Shift = new global::System.Windows.Forms.CheckBox();
            this.cbHK1Alt = new global::System.Windows.Forms.CheckBox();
            this.cbHK1Ctrl = new global::System.Windows.Forms.CheckBox();
            this.tcMain.SuspendLayout();
            this.tpMainSettings.SuspendLayout();
            this.gbEnclosingFolder.SuspendLayout();
            this.tpHotkeys.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::QuickFileLocker.body.exit;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);

            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Image = global::QuickFileLocker.body.check;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);

            resources.ApplyResources(this.tcMain, "tcMain");
            this.tcMain.Controls.Add(this.tpMainSettings);
            this.tcMain.Controls.Add(this.tpHotkeys);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;

            this.tpMainSettings.Controls.Add(this.cbAskForLockOnExit);
            this.tpMainSettings.Controls.Add(this.cbHideLockedFiles);
            this.tpMainSettings.Controls.Add(this.cbShowMessageOnSuccess);
            this.tpMainSettings.Controls.Add(this.cbAskForPassword);
            this.tpMainSettings.Controls.Add(this.cbLockAllOnStartup);
            this.tpMainSettings.Controls.Add(this.cbStartMinimized);
            this.tpMainSettings.Controls.Add(this.cbMinToTray);
            this.tpMainSettings.Controls.Add(this.gbEnclosingFolder);
            this.tpMainSettings.Controls.Add(this.cbStealth);
            this.tpMainSettings.Controls.Add(this.btnCheckShellExt);
            this.tpMainSettings.Controls.Add(this.btnRegisterShellExt);
            this.tpMainSettings.Controls.Add(this.cbRemoveUnlock);
            this.tpMainSettings.Controls.Add(this.cbAskForSubdirs);
            resources.ApplyResources(this.tpMainSettings, "tpMainSettings");
            this.tpMainSettings.Name = "tpMainSettings";
            this.tpMainSettings.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbAskForLockOnExit, "cbAskForLockOnExit");
            this.cbAskForLockOnExit.Name = "cbAskForLockOnExit";
            this.cbAskForLockOnExit.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHideLockedFiles, "cbHideLockedFiles");
            this.cbHideLockedFiles.Name = "cbHideLockedFiles";
            this.cbHideLockedFiles.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbShowMessageOnSuccess, "cbShowMessageOnSuccess");
            this.cbShowMessageOnSuccess.Name = "cbShowMessageOnSuccess";
            this.cbShowMessageOnSuccess.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbAskForPassword, "cbAskForPassword");
            this.cbAskForPassword.Name = "cbAskForPassword";
            this.cbAskForPassword.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbLockAllOnStartup, "cbLockAllOnStartup");
            this.cbLockAllOnStartup.Name = "cbLockAllOnStartup";
            this.cbLockAllOnStartup.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbStartMinimized, "cbStartMinimized");
            this.cbStartMinimized.Name = "cbStartMinimized";
            this.cbStartMinimized.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbMinToTray, "cbMinToTray");
            this.cbMinToTray.Name = "cbMinToTray";
            this.cbMinToTray.UseVisualStyleBackColor = true;

            this.gbEnclosingFolder.Controls.Add(this.rbAlwaysRename);
            this.gbEnclosingFolder.Controls.Add(this.rbAsk);
            this.gbEnclosingFolder.Controls.Add(this.rbNeverRename);
            resources.ApplyResources(this.gbEnclosingFolder, "gbEnclosingFolder");
            this.gbEnclosingFolder.Name = "gbEnclosingFolder";
            this.gbEnclosingFolder.TabStop = false;

            resources.ApplyResources(this.rbAlwaysRename, "rbAlwaysRename");
            this.rbAlwaysRename.Name = "rbAlwaysRename";
            this.rbAlwaysRename.TabStop = true;
            this.rbAlwaysRename.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.rbAsk, "rbAsk");
            this.rbAsk.Name = "rbAsk";
            this.rbAsk.TabStop = true;
            this.rbAsk.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.rbNeverRename, "rbNeverRename");
            this.rbNeverRename.Name = "rbNeverRename";
            this.rbNeverRename.TabStop = true;
            this.rbNeverRename.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbStealth, "cbStealth");
            this.cbStealth.Name = "cbStealth";
            this.cbStealth.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.btnCheckShellExt, "btnCheckShellExt");
            this.btnCheckShellExt.Name = "btnCheckShellExt";
            this.btnCheckShellExt.UseVisualStyleBackColor = true;
            this.btnCheckShellExt.Click += new global::System.EventHandler(this.btnCheckShellExt_Click);

            resources.ApplyResources(this.btnRegisterShellExt, "btnRegisterShellExt");
            this.btnRegisterShellExt.Name = "btnRegisterShellExt";
            this.btnRegisterShellExt.UseVisualStyleBackColor = true;
            this.btnRegisterShellExt.Click += new global::System.EventHandler(this.btnRegisterShellExt_Click);

            resources.ApplyResources(this.cbRemoveUnlock, "cbRemoveUnlock");
            this.cbRemoveUnlock.Name = "cbRemoveUnlock";
            this.cbRemoveUnlock.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbAskForSubdirs, "cbAskForSubdirs");
            this.cbAskForSubdirs.Name = "cbAskForSubdirs";
            this.cbAskForSubdirs.UseVisualStyleBackColor = true;

            this.tpHotkeys.Controls.Add(this.groupBox3);
            this.tpHotkeys.Controls.Add(this.groupBox4);
            this.tpHotkeys.Controls.Add(this.groupBox5);
            resources.ApplyResources(this.tpHotkeys, "tpHotkeys");
            this.tpHotkeys.Name = "tpHotkeys";
            this.tpHotkeys.UseVisualStyleBackColor = true;

            this.groupBox3.Controls.Add(this.cbHK3Enable);
            this.groupBox3.Controls.Add(this.cbHotkeyUnlock);
            this.groupBox3.Controls.Add(this.cbHK3Windows);
            this.groupBox3.Controls.Add(this.cbHK3Shift);
            this.groupBox3.Controls.Add(this.cbHK3Alt);
            this.groupBox3.Controls.Add(this.cbHK3Ctrl);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;

            resources.ApplyResources(this.cbHK3Enable, "cbHK3Enable");
            this.cbHK3Enable.Name = "cbHK3Enable";
            this.cbHK3Enable.UseVisualStyleBackColor = true;

            this.cbHotkeyUnlock.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHotkeyUnlock.FormattingEnabled = true;
            resources.ApplyResources(this.cbHotkeyUnlock, "cbHotkeyUnlock");
            this.cbHotkeyUnlock.Name = "cbHotkeyUnlock";

            resources.ApplyResources(this.cbHK3Windows, "cbHK3Windows");
            this.cbHK3Windows.Name = "cbHK3Windows";
            this.cbHK3Windows.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK3Shift, "cbHK3Shift");
            this.cbHK3Shift.Name = "cbHK3Shift";
            this.cbHK3Shift.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK3Alt, "cbHK3Alt");
            this.cbHK3Alt.Name = "cbHK3Alt";
            this.cbHK3Alt.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK3Ctrl, "cbHK3Ctrl");
            this.cbHK3Ctrl.Name = "cbHK3Ctrl";
            this.cbHK3Ctrl.UseVisualStyleBackColor = true;

            this.groupBox4.Controls.Add(this.cbHK2Enable);
            this.groupBox4.Controls.Add(this.cbHotkeyLock);
            this.groupBox4.Controls.Add(this.cbHK2Windows);
            this.groupBox4.Controls.Add(this.cbHK2Shift);
            this.groupBox4.Controls.Add(this.cbHK2Alt);
            this.groupBox4.Controls.Add(this.cbHK2Ctrl);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;

            resources.ApplyResources(this.cbHK2Enable, "cbHK2Enable");
            this.cbHK2Enable.Name = "cbHK2Enable";
            this.cbHK2Enable.UseVisualStyleBackColor = true;

            this.cbHotkeyLock.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHotkeyLock.FormattingEnabled = true;
            resources.ApplyResources(this.cbHotkeyLock, "cbHotkeyLock");
            this.cbHotkeyLock.Name = "cbHotkeyLock";

            resources.ApplyResources(this.cbHK2Windows, "cbHK2Windows");
            this.cbHK2Windows.Name = "cbHK2Windows";
            this.cbHK2Windows.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK2Shift, "cbHK2Shift");
            this.cbHK2Shift.Name = "cbHK2Shift";
            this.cbHK2Shift.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK2Alt, "cbHK2Alt");
            this.cbHK2Alt.Name = "cbHK2Alt";
            this.cbHK2Alt.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK2Ctrl, "cbHK2Ctrl");
            this.cbHK2Ctrl.Name = "cbHK2Ctrl";
            this.cbHK2Ctrl.UseVisualStyleBackColor = true;

            this.groupBox5.Controls.Add(this.cbHK1Enable);
            this.groupBox5.Controls.Add(this.cbHotkeyToggle);
            this.groupBox5.Controls.Add(this.cbHK1Windows);
            this.groupBox5.Controls.Add(this.cbHK1Shift);
            this.groupBox5.Controls.Add(this.cbHK1Alt);
            this.groupBox5.Controls.Add(this.cbHK1Ctrl);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;

            resources.ApplyResources(this.cbHK1Enable, "cbHK1Enable");
            this.cbHK1Enable.Name = "cbHK1Enable";
            this.cbHK1Enable.UseVisualStyleBackColor = true;

            this.cbHotkeyToggle.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHotkeyToggle.FormattingEnabled = true;
            resources.ApplyResources(this.cbHotkeyToggle, "cbHotkeyToggle");
            this.cbHotkeyToggle.Name = "cbHotkeyToggle";

            resources.ApplyResources(this.cbHK1Windows, "cbHK1Windows");
            this.cbHK1Windows.Name = "cbHK1Windows";
            this.cbHK1Windows.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK1Shift, "cbHK1Shift");
            this.cbHK1Shift.Name = "cbHK1Shift";
            this.cbHK1Shift.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK1Alt, "cbHK1Alt");
            this.cbHK1Alt.Name = "cbHK1Alt";
            this.cbHK1Alt.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbHK1Ctrl, "cbHK1Ctrl");
            this.cbHK1Ctrl.Name = "cbHK1Ctrl";
            this.cbHK1Ctrl.UseVisualStyleBackColor = true;

            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tcMain);
            this.Name = "frmOptions";
            this.Load += new global::System.EventHandler(this.frmOptions_Load);
            this.tcMain.ResumeLayout(false);
            this.tpMainSettings.ResumeLayout(false);
            this.tpMainSettings.PerformLayout();
            this.gbEnclosingFolder.ResumeLayout(false);
            this.gbEnclosingFolder.PerformLayout();
            this.tpHotkeys.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
