namespace QuickFileLocker
{
    public partial class frmMain
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuChangePassword;
        private System.Windows.Forms.ToolStripMenuItem mnuColumns;
        private System.Windows.Forms.ToolStripMenuItem mnuEncryption;
        private System.Windows.Forms.ToolStripMenuItem mnuFormsEncryptFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectEncrypt;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectDecrypt;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectProtected;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenLLK;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuVendorHome;
        private System.Windows.Forms.ToolStripMenuItem mnuProductHome;
        private System.Windows.Forms.ToolStripMenuItem mnuRegister;
        private System.Windows.Forms.ToolStripMenuItem mnuSystemCheck;
        private System.Windows.Forms.ToolStripMenuItem mnuUnlocker;
        private System.Windows.Forms.ToolStripMenuItem mnuUninstall;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem mnuDebug;
        private System.Windows.Forms.ToolStripMenuItem cmdMnuDebugCrashRecover;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.Button btnLockFile;
        private System.Windows.Forms.Button btnUnlockFile;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Button btnClearSearch;
        private System.Windows.Forms.Label lblFileCount;
        public System.Windows.Forms.DataGridView dgFiles;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colLock;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPath;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsDir;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsLocked;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEncrypted;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubstitutionPath;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colDir;
        private System.Windows.Forms.ContextMenuStrip ctxGrid;
        private System.Windows.Forms.ToolStripMenuItem ctxLock;
        private System.Windows.Forms.ToolStripMenuItem ctxUnlock;
        private System.Windows.Forms.ToolStripMenuItem ctxSetDir;
        private System.Windows.Forms.ToolStripMenuItem ctxOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem ctxOpenFile;
        private System.Windows.Forms.ToolStripMenuItem ctxCopyPath;
        private System.Windows.Forms.ToolStripMenuItem ctxProperties;
        private System.Windows.Forms.ToolStripMenuItem ctxRemove;
        private System.Windows.Forms.ToolStripMenuItem ctxDecrypt;
        private System.Windows.Forms.ContextMenuStrip ctxColumns;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip ctxTray;
        private System.Windows.Forms.ToolStripMenuItem tsmiShow;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        public System.ComponentModel.BackgroundWorker bwLock;
        public System.ComponentModel.BackgroundWorker bwUnlock;
        private System.ComponentModel.BackgroundWorker bwAddFiles;
        private System.ComponentModel.BackgroundWorker bwProgress;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEncryption = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormsEncryptFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectEncrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectDecrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectProtected = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenLLK = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVendorHome = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProductHome = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSystemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnlocker = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUninstall = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdMnuDebugCrashRecover = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.btnLockFile = new System.Windows.Forms.Button();
            this.btnUnlockFile = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.lblFileCount = new System.Windows.Forms.Label();
            this.dgFiles = new System.Windows.Forms.DataGridView();
            this.colLock = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsDir = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colIsLocked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colEncrypted = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSubstitutionPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDir = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ctxGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxLock = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxUnlock = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxSetDir = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxCopyPath = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxDecrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxColumns = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.ctxTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.bwLock = new System.ComponentModel.BackgroundWorker();
            this.bwUnlock = new System.ComponentModel.BackgroundWorker();
            this.bwAddFiles = new System.ComponentModel.BackgroundWorker();
            this.bwProgress = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiles)).BeginInit();
            this.ctxGrid.SuspendLayout();
            this.ctxTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEncryption,
            this.mnuHelp,
            this.mnuDebug});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptions,
            this.mnuChangePassword,
            this.mnuColumns});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Text = "Options...";
            this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
            this.mnuChangePassword.Name = "mnuChangePassword";
            this.mnuChangePassword.Text = "Change password...";
            this.mnuChangePassword.Click += new System.EventHandler(this.mnuChangePassword_Click);
            this.mnuColumns.DropDown = this.ctxColumns;
            this.mnuColumns.Name = "mnuColumns";
            this.mnuColumns.Text = "Columns";
            this.mnuColumns.DropDownOpening += new System.EventHandler(this.mnuColumns_DropDownOpening);
            // 
            // mnuEncryption
            // 
            this.mnuEncryption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFormsEncryptFiles,
            this.mnuSelectEncrypt,
            this.mnuSelectDecrypt,
            this.mnuSelectProtected,
            this.mnuOpenLLK});
            this.mnuEncryption.Name = "mnuEncryption";
            this.mnuEncryption.Text = "&Encryption";
            this.mnuFormsEncryptFiles.Name = "mnuFormsEncryptFiles";
            this.mnuFormsEncryptFiles.Text = "Encrypt files...";
            this.mnuFormsEncryptFiles.Click += new System.EventHandler(this.mnuFormsEncryptFiles_Click);
            this.mnuSelectEncrypt.Name = "mnuSelectEncrypt";
            this.mnuSelectEncrypt.Text = "Encrypt selected";
            this.mnuSelectEncrypt.Click += new System.EventHandler(this.mnuSelectEncrypt_Click);
            this.mnuSelectDecrypt.Name = "mnuSelectDecrypt";
            this.mnuSelectDecrypt.Text = "Decrypt selected";
            this.mnuSelectDecrypt.Click += new System.EventHandler(this.mnuSelectDecrypt_Click);
            this.mnuSelectProtected.Name = "mnuSelectProtected";
            this.mnuSelectProtected.Text = "Select protected";
            this.mnuSelectProtected.Click += new System.EventHandler(this.mnuSelectProtected_Click);
            this.mnuOpenLLK.Name = "mnuOpenLLK";
            this.mnuOpenLLK.Text = "Open main window";
            this.mnuOpenLLK.Click += new System.EventHandler(this.mnuOpenLLK_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuVendorHome,
            this.mnuProductHome,
            this.mnuRegister,
            this.mnuSystemCheck,
            this.mnuUnlocker,
            this.mnuUninstall,
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            this.mnuVendorHome.Name = "mnuVendorHome";
            this.mnuVendorHome.Text = "Vendor home page";
            this.mnuVendorHome.Click += new System.EventHandler(this.mnuVendorHome_Click);
            this.mnuProductHome.Name = "mnuProductHome";
            this.mnuProductHome.Text = "Product home page";
            this.mnuProductHome.Click += new System.EventHandler(this.mnuProductHome_Click);
            this.mnuRegister.Name = "mnuRegister";
            this.mnuRegister.Text = "Register";
            this.mnuRegister.Click += new System.EventHandler(this.mnuRegister_Click);
            this.mnuSystemCheck.Name = "mnuSystemCheck";
            this.mnuSystemCheck.Text = "System check";
            this.mnuSystemCheck.Click += new System.EventHandler(this.mnuSystemCheck_Click);
            this.mnuUnlocker.Name = "mnuUnlocker";
            this.mnuUnlocker.Text = "Unlocker";
            this.mnuUnlocker.Click += new System.EventHandler(this.mnuUnlocker_Click);
            this.mnuUninstall.Name = "mnuUninstall";
            this.mnuUninstall.Text = "Uninstall...";
            this.mnuUninstall.Click += new System.EventHandler(this.mnuUninstall_Click);
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Text = "About...";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuDebug
            // 
            this.mnuDebug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdMnuDebugCrashRecover});
            this.mnuDebug.Name = "mnuDebug";
            this.mnuDebug.Text = "&Debug";
            this.cmdMnuDebugCrashRecover.Name = "cmdMnuDebugCrashRecover";
            this.cmdMnuDebugCrashRecover.Text = "Crash recover...";
            this.cmdMnuDebugCrashRecover.Click += new System.EventHandler(this.cmdMnuDebugCrashRecover_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnAddFiles);
            this.pnlTop.Controls.Add(this.btnLockFile);
            this.pnlTop.Controls.Add(this.btnUnlockFile);
            this.pnlTop.Controls.Add(this.btnRefresh);
            this.pnlTop.Controls.Add(this.txtSearch);
            this.pnlTop.Controls.Add(this.btnClearSearch);
            this.pnlTop.Controls.Add(this.lblFileCount);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(684, 36);
            this.btnAddFiles.Location = new System.Drawing.Point(6, 6);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(80, 24);
            this.btnAddFiles.Text = "Add files";
            this.btnAddFiles.Click += new System.EventHandler(this.AddFiles_Click);
            this.btnLockFile.Location = new System.Drawing.Point(92, 6);
            this.btnLockFile.Name = "btnLockFile";
            this.btnLockFile.Size = new System.Drawing.Size(80, 24);
            this.btnLockFile.Text = "Lock";
            this.btnLockFile.Click += new System.EventHandler(this.btnLockFile_Click);
            this.btnUnlockFile.Location = new System.Drawing.Point(178, 6);
            this.btnUnlockFile.Name = "btnUnlockFile";
            this.btnUnlockFile.Size = new System.Drawing.Size(80, 24);
            this.btnUnlockFile.Text = "Unlock";
            this.btnUnlockFile.Click += new System.EventHandler(this.btnUnlockFile_Click);
            this.btnRefresh.Location = new System.Drawing.Point(264, 6);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 24);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.txtSearch.Location = new System.Drawing.Point(356, 8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(200, 20);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.btnClearSearch.Location = new System.Drawing.Point(558, 6);
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Size = new System.Drawing.Size(24, 24);
            this.btnClearSearch.Text = "X";
            this.btnClearSearch.Visible = false;
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            this.lblFileCount.Location = new System.Drawing.Point(590, 11);
            this.lblFileCount.Name = "lblFileCount";
            this.lblFileCount.Size = new System.Drawing.Size(80, 16);
            this.lblFileCount.Text = "0";
            // 
            // dgFiles
            // 
            this.dgFiles.AllowUserToAddRows = false;
            this.dgFiles.AllowUserToDeleteRows = false;
            this.dgFiles.AutoGenerateColumns = false;
            this.dgFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLock,
            this.colName,
            this.colPath,
            this.colIsDir,
            this.colIsLocked,
            this.colEncrypted,
            this.colSubstitutionPath,
            this.colDir});
            this.dgFiles.ContextMenuStrip = this.ctxGrid;
            this.dgFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgFiles.Name = "dgFiles";
            this.dgFiles.RowHeadersVisible = false;
            this.dgFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFiles_CellDoubleClick);
            this.dgFiles.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            this.dgFiles.SelectionChanged += new System.EventHandler(this.dgFiles_SelectionChanged);
            this.colLock.DataPropertyName = "Lock";
            this.colLock.HeaderText = "Lock";
            this.colLock.Name = "Lock";
            this.colLock.Width = 40;
            this.colName.DataPropertyName = "FilenameSafe";
            this.colName.HeaderText = "Name";
            this.colName.Name = "Name";
            this.colName.ReadOnly = true;
            this.colName.Width = 160;
            this.colPath.DataPropertyName = "Path";
            this.colPath.HeaderText = "Path";
            this.colPath.Name = "Path";
            this.colPath.ReadOnly = true;
            this.colPath.Width = 260;
            this.colIsDir.DataPropertyName = "IsFolder";
            this.colIsDir.HeaderText = "Folder";
            this.colIsDir.Name = "IsDir";
            this.colIsDir.ReadOnly = true;
            this.colIsDir.Width = 50;
            this.colIsLocked.DataPropertyName = "IsLocked";
            this.colIsLocked.HeaderText = "Locked";
            this.colIsLocked.Name = "IsLocked";
            this.colIsLocked.ReadOnly = true;
            this.colIsLocked.Width = 50;
            this.colEncrypted.DataPropertyName = "Encrypted";
            this.colEncrypted.HeaderText = "Encrypted";
            this.colEncrypted.Name = "Encrypted";
            this.colEncrypted.ReadOnly = true;
            this.colEncrypted.Width = 60;
            this.colSubstitutionPath.DataPropertyName = "ID";
            this.colSubstitutionPath.HeaderText = "Substitution path";
            this.colSubstitutionPath.Name = "SubstitutionPath";
            this.colSubstitutionPath.ReadOnly = true;
            this.colSubstitutionPath.Visible = false;
            this.colDir.DataPropertyName = "IsActive";
            this.colDir.HeaderText = "As folder";
            this.colDir.Name = "Dir";
            this.colDir.Width = 60;
            // 
            // ctxGrid
            // 
            this.ctxGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxLock,
            this.ctxUnlock,
            this.ctxSetDir,
            this.ctxOpenFolder,
            this.ctxOpenFile,
            this.ctxCopyPath,
            this.ctxProperties,
            this.ctxRemove,
            this.ctxDecrypt});
            this.ctxGrid.Name = "ctxGrid";
            this.ctxGrid.Opening += new System.ComponentModel.CancelEventHandler(this.ctxGrid_Opening);
            this.ctxLock.Name = "ctxLock";
            this.ctxLock.Text = "Lock";
            this.ctxLock.Click += new System.EventHandler(this.ctxLock_Click);
            this.ctxUnlock.Name = "ctxUnlock";
            this.ctxUnlock.Text = "Unlock";
            this.ctxUnlock.Click += new System.EventHandler(this.ctxUnlock_Click);
            this.ctxSetDir.Name = "ctxSetDir";
            this.ctxSetDir.Text = "Lock as folder";
            this.ctxSetDir.Click += new System.EventHandler(this.ctxSetDir_Click);
            this.ctxOpenFolder.Name = "ctxOpenFolder";
            this.ctxOpenFolder.Text = "Open folder";
            this.ctxOpenFolder.Click += new System.EventHandler(this.ctxOpenFolder_Click);
            this.ctxOpenFile.Name = "ctxOpenFile";
            this.ctxOpenFile.Text = "Open file";
            this.ctxOpenFile.Click += new System.EventHandler(this.ctxOpenFile_Click);
            this.ctxCopyPath.Name = "ctxCopyPath";
            this.ctxCopyPath.Text = "Copy path";
            this.ctxCopyPath.Click += new System.EventHandler(this.ctxCopyPath_Click);
            this.ctxProperties.Name = "ctxProperties";
            this.ctxProperties.Text = "Properties";
            this.ctxProperties.Click += new System.EventHandler(this.ctxProperties_Click);
            this.ctxRemove.Name = "ctxRemove";
            this.ctxRemove.Text = "Remove from list";
            this.ctxRemove.Click += new System.EventHandler(this.ctxRemove_Click);
            this.ctxRemove.Click += new System.EventHandler(this.btnRefresh_Click);
            this.ctxDecrypt.Name = "ctxDecrypt";
            this.ctxDecrypt.Text = "Decrypt";
            this.ctxDecrypt.Click += new System.EventHandler(this.mnuSelectDecrypt_Click);
            // 
            // ctxColumns
            // 
            this.ctxColumns.Name = "ctxColumns";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.ctxTray;
            this.notifyIcon1.Icon = System.Drawing.SystemIcons.Application;
            this.notifyIcon1.Text = "QuickFileLocker";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.ctxTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShow,
            this.tsmiExit});
            this.ctxTray.Name = "ctxTray";
            this.tsmiShow.Name = "tsmiShow";
            this.tsmiShow.Text = "Show";
            this.tsmiShow.Click += new System.EventHandler(this.tsmiShow_Click);
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // background workers
            // 
            this.bwLock.WorkerReportsProgress = true;
            this.bwLock.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLock_DoWork);
            this.bwLock.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            this.bwUnlock.WorkerReportsProgress = true;
            this.bwUnlock.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            this.bwAddFiles.WorkerReportsProgress = true;
            this.bwAddFiles.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwAddFiles_DoWork);
            this.bwProgress.WorkerReportsProgress = true;
            this.bwProgress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwProgress_DoWork);
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.ClientSize = new System.Drawing.Size(684, 411);
            this.Controls.Add(this.dgFiles);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "QuickFileLocker";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMain_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.frmMain_DragOver);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiles)).EndInit();
            this.ctxGrid.ResumeLayout(false);
            this.ctxTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
