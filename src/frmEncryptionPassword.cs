/*
 * Reads a byte table once from an embedded resource in a static constructor, and returns
 * length-prefixed UTF-16 strings from it by offset. The password form uses these strings for its
 * messages, control names and the key it passes to Crypto. It encrypts the typed text and compares
 * it with the stored setting. On the third failure it exits the application. When the setting
 * equals a fixed table string, it stores whatever is entered.
 */
namespace A  
    { 
        internal class StringTable   
		{  
				     static StringTable() 
				     { 
						  if (Data == null) 
						     { 
								string s = @"UXVpY2tGaWxlTG9ja2VyJA=="; 
								byte[] i = System.Convert.FromBase64String(s); 
								s = System.Text.Encoding.UTF8.GetString(i, 0, i.Length); 
								System.IO.Stream st = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(s); 
								Data = ResourceDecoder.Decode (97, st); 
							 } 
					 } 
					  
				     internal static readonly byte[] Data; 
				     public StringTable() { } 
				     /// <summary>
				     /// Bytes 0xxxxxxx give a one-byte length, 10xxxxxx a two-byte length and
				     /// 11xxxxxx a four-byte length, each big-endian with the flag bits masked off.
				     /// The length counts bytes, so prefix 0x81 0x04 gives (1&lt;&lt;8)|4 = 260
				     /// bytes, or 130 characters, read from offset+2.
				     /// </summary>
				     internal static string Get( int offset ) 
			       { 
						int l = 0; 
						if ((Data[offset] & 128) == 0) 
						{ 
							l = Data[offset]; 
							offset++; 
						} 
						else if ((Data[offset] & 64) == 0) 
						{ 
							l = (Data[offset] & ~128) << 8; 
							l |= Data[offset + 1]; 
							offset += 2; 
						} 
						else 
						{ 
							l = (Data[offset] & ~192) << 24; 
							l |= Data[offset + 1] << 16; 
							l |= Data[offset + 2] << 8; 
							l |= Data[offset + 3]; 
							offset += 4; 
						} 
						// A zero length returns without reading any text bytes.
						if (l < 1) return string.Empty; 
						string x = System.Text.Encoding.Unicode.GetString(Data, offset, l); 
						// Interning makes repeated calls for one offset return a single shared
						// instance.
						return string.Intern(x); 			
			       } 
			} 
	} 
	 
	 
	 
	namespace QuickFileLocker  
	{ 
		public class frmEncryptionPassword : CustomForm 
	   	{ 
		    /// <summary>
		    /// Set on load when no password is stored, so btnOK skips the comparison and accepts
		    /// any text.
		    /// </summary>
		    private bool passwordNotSet; 
		    private int failedAttempts; 
		    private System.ComponentModel.IContainer components; 
		    private System.Windows.Forms.Button btnCancel; 
		    private System.Windows.Forms.Button btnOK; 
		    public CustomTextBoxLabel txtEncryptionPassword; 
		    public frmEncryptionPassword() 
			{ 
		      InitializeComponent(); 
			} 
		    private void btnCancel_Click(object sender, System.EventArgs e) 
			{ 
		      DialogResult = System.Windows.Forms.DialogResult.Cancel; 
			} 
		      
		    private void btnOK_Click(object sender, System.EventArgs e) 
			{ 
		      // Only encrypted forms are compared, so the stored setting must have been produced
		      // with this same key.
		      if (!passwordNotSet && QuickFileLocker.Properties.Settings.Default.Password != A.Crypto.Encrypt( 
		          txtEncryptionPassword.Text,  
		          A.StringTable.Get(3023))) 
		        { 
		          Holder.ShowMessage( 
		          	  A.StringTable.Get(14427)); 
		          txtEncryptionPassword.Text = ""; 
		          failedAttempts += 1; 
		          // The count lasts for the form's lifetime; the return below still runs after
		          // Exit is requested.
		          if (failedAttempts == 3) 
		            { 
		              System.Windows.Forms.Application.Exit(); 
		            } 
		          return; 
		        } 
		      // Reached on a match or when no password was set; on a match it writes back the same
		      // value.
		      QuickFileLocker.Properties.Settings.Default.Password =  
		      A.Crypto.Encrypt( 
		      txtEncryptionPassword.Text,  
		      A.StringTable.Get(3023)); 
		      DialogResult = System.Windows.Forms.DialogResult.OK; 
			} 
		      
		    private void frmEncryptionPassword_Load(object sender, System.EventArgs e) 
			{ 
		      if (QuickFileLocker.Properties.Settings.Default.Password == A.StringTable.Get(121)) 
		        { 
		          Holder.ShowMessage( 
		          A.StringTable.Get(140)); 
		          passwordNotSet = true; 
		        } 
		      this.Text = A.Messages.AppTitle + A.StringTable.Get(12663) + this.Text; 
			} 
		      
		    /// <summary>
		    /// Empty setting means true; otherwise false only if the decrypted setting ends with
		    /// table string 14460.
		    /// </summary>
		    public static bool AskForPassword  
			{ 
		      get 
		        { 
		          if (QuickFileLocker.Properties.Settings.Default.AskForPassword != string.Empty) 
		            { 
		               
		              return !A.Crypto. 
		                     Decrypt ( 
		                     QuickFileLocker.Properties.Settings.Default.AskForPassword,  A.StringTable.Get(3023)). 
		                     EndsWith( A.StringTable.Get(14460)); 
		            } 
		          return true; 
		        } 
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
		      System.ComponentModel.ComponentResourceManager a = new System.ComponentModel.ComponentResourceManager(typeof(frmEncryptionPassword)); 
		      btnCancel = new System.Windows.Forms.Button(); 
		      btnOK = new System.Windows.Forms.Button(); 
		      txtEncryptionPassword = new CustomTextBoxLabel(); 
		      this.SuspendLayout(); 
		      btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel; 
		      btnCancel.Image =  body.exit; 
		      a.ApplyResources(btnCancel,  
		      A.StringTable.Get(3396)); 
		      btnCancel.Name = A.StringTable.Get(3396); 
		      btnCancel.UseVisualStyleBackColor = true; 
		      btnCancel.Click += new System.EventHandler(btnCancel_Click); 
		      btnOK.Image =  body.check; 
		      a.ApplyResources(btnOK,  
		      A.StringTable.Get(3385)); 
		      btnOK.Name = A.StringTable.Get(3385); 
		      btnOK.UseVisualStyleBackColor = true; 
		      btnOK.Click += new System.EventHandler(btnOK_Click); 
		      txtEncryptionPassword.Caption =  
		      A.StringTable.Get(14471); 
		      a.ApplyResources(txtEncryptionPassword,  
		      A.StringTable.Get(14488)); 
		      txtEncryptionPassword.Name = A.StringTable.Get(14488); 
		      txtEncryptionPassword.UseSystemPasswordChar = true; 
		      AcceptButton = btnOK; 
		      a.ApplyResources(this,  
		      A.StringTable.Get(12292)); 
		      CancelButton = btnCancel; 
		      this.Controls.Add(btnCancel); 
		      this.Controls.Add(btnOK); 
		      this.Controls.Add(txtEncryptionPassword); 
		      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle; 
		      MaximizeBox = false; 
		      MinimizeBox = false; 
		      this.Name = A.StringTable.Get(14531); 
		      ShowInTaskbar = true; 
		      Load += new System.EventHandler(frmEncryptionPassword_Load); 
		      this.ResumeLayout(false); 
		      this.PerformLayout(); 
			} 
		} 
	} 
