/*
 * A dialog that either sets a first password or replaces the stored one. The constructor flag
 * decides whether the old password is checked. OK compares the two new entries, stores a hash in
 * settings and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuickFileLocker.lib;
using QuickFileLocker.Properties;

namespace QuickFileLocker
{
	public class frmChangePassword : CustomForm
	{
		
		/// <summary>
		/// When new_password is true, the old-password label and box are hidden. cmdOK_Click then
		/// skips verification, because it reads the same flag.
		/// </summary>
		public frmChangePassword(bool new_password)
		{
			InitializeComponent();
			passwordNotSet = new_password;
			if (passwordNotSet)
			{
				Label3.Visible = false;
				txtOldPassword.Visible = false;
				Text = Localization.Translate("Please set a password");
			}
			
		}
		
		private bool passwordNotSet;
		private int numbertogetPC2;
		
		private IContainer components;
		private Button cmdCancel;
		private Button cmdOK;
		public TextBox txtOldPassword;
		private Label Label3;
		public TextBox txtNewPassword;
		private Label Label1;
		public TextBox txtConfirmNewPassword;
		private Label Label2;
		
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
		
		private void cmdOK_Click(object sender, EventArgs e)
		{
			if (!passwordNotSet)
			{
				if (!SecurityUtilities.VerifyPassword(txtOldPassword.Text, Settings.Default.Password))
				{
					Holder.ShowMessage("Old password is incorrect.");
					return;
				}
			}
			// An empty new password with an empty confirmation passes this check and is stored.
			if (txtNewPassword.Text != txtConfirmNewPassword.Text)
			{
				Holder.ShowMessage("New password and confirm new password are not same.");
				return;
			}
			Settings.Default.Password = SecurityUtilities.HashPassword(txtNewPassword.Text);
			if (passwordNotSet)
			{
				Holder.ShowMessage("Password set successfully.");
			}
			else
			{
				Holder.ShowMessage("Password changed successfully.");
			}
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		
		void frmChangePassword_Load(object sender, EventArgs e)
		{
			// Load runs after the constructor, so a title it set also gets the prefix.
			Text = A.Messages.AppTitle + " - " + Text;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmChangePassword));
			cmdCancel = new Button();
			cmdOK = new Button();
			txtOldPassword = new TextBox();
			Label3 = new Label();
			txtNewPassword = new TextBox();
			Label1 = new Label();
			txtConfirmNewPassword = new TextBox();
			Label2 = new Label();
			SuspendLayout();
			// 
			// cmdCancel
			// 
			cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cmdCancel.Image = body.exit;
			resources.ApplyResources(cmdCancel, "cmdCancel");
			cmdCancel.Name = "cmdCancel";
			cmdCancel.UseVisualStyleBackColor = true;
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			// 
			// cmdOK
			// 
			cmdOK.Image = body.check;
			resources.ApplyResources(cmdOK, "cmdOK");
			cmdOK.Name = "cmdOK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdOK.Click += new EventHandler(cmdOK_Click);
			// 
			// txtOldPassword
			// 
			resources.ApplyResources(txtOldPassword, "txtOldPassword");
			txtOldPassword.Name = "txtOldPassword";
			txtOldPassword.UseSystemPasswordChar = true;
			// 
			// Label3
			// 
			resources.ApplyResources(Label3, "Label3");
			Label3.BackColor = Color.Transparent;
			Label3.Name = "Label3";
			// 
			// txtNewPassword
			// 
			resources.ApplyResources(txtNewPassword, "txtNewPassword");
			txtNewPassword.Name = "txtNewPassword";
			txtNewPassword.UseSystemPasswordChar = true;
			// 
			// Label1
			// 
			resources.ApplyResources(Label1, "Label1");
			Label1.BackColor = Color.Transparent;
			Label1.Name = "Label1";
			// 
			// txtConfirmNewPassword
			// 
			resources.ApplyResources(txtConfirmNewPassword, "txtConfirmNewPassword");
			txtConfirmNewPassword.Name = "txtConfirmNewPassword";
			txtConfirmNewPassword.UseSystemPasswordChar = true;
			// 
			// Label2
			// 
			resources.ApplyResources(Label2, "Label2");
			Label2.BackColor = Color.Transparent;
			Label2.Name = "Label2";
			// 
			// frmChangePassword
			// 
			AcceptButton = cmdOK;
			resources.ApplyResources(this, "$this");
			CancelButton = cmdCancel;
			Controls.Add(txtConfirmNewPassword);
			Controls.Add(Label2);
			Controls.Add(txtNewPassword);
			Controls.Add(Label1);
			Controls.Add(cmdCancel);
			Controls.Add(cmdOK);
			Controls.Add(txtOldPassword);
			Controls.Add(Label3);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmChangePassword";
			Load += new EventHandler(frmChangePassword_Load);
			ResumeLayout(false);
			PerformLayout();
		}
		
	}
}
