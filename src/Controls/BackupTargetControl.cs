/*
 * Edits one bound backup-target object. The server URL, user name, password, alias and enabled
 * fields are bound to it through a binding source. Setting DataSource rebinds the fields and
 * re-evaluates the key buttons. The import, create and delete handlers change the target's key
 * properties and then call enableDisableControls, so the buttons keep tracking the key state. The
 * test and upload handlers build SFTP settings from the bound target's fields and report every
 * outcome through message boxes. Every handler casts DataSource to BackupTarget, so a target must
 * be bound before any button is used.
 */
using System;
using System.IO;
using DevExpress.XtraEditors;
using Belveza.Net;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{

	public class BackupTargetControl : TaggedUserControl, IDataSourceControl, IBackgroundTaskControl
	{
		private LabelControl lblPassivePorts;
		private LabelControl lblIndexServer;
		private TextEdit txtUserName;
		private TextEdit txtIndexServer;
		private LabelControl lblPassword;
		private TextEdit txtPassword;
		private System.Windows.Forms.BindingSource backupTargetBindingSource;
		private SimpleButton cmdTestConnection;
		private TextEdit txtAliasName;
		private LabelControl labelControl3;
		private CheckEdit chkEnabled;
		private SimpleButton cmdImportKey;
		private SimpleButton cmdDeleteKey;
		private SimpleButton cmdCreateKey;
		private SimpleButton cmdUploadAuthKey;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public BackupTargetControl()
		{
			this.InitializeComponent();

			// The designer sets the size to 400 by 276, and that becomes the minimum, so the
			// control cannot shrink below its laid-out controls.
			this.MinimumSize = this.Size;

			this.Caption = "Edit backup target";
			this.Description = "Backup target details";
		}


		#region public object DataSource
		public object DataSource
		{
			get
			{
				return this.backupTargetBindingSource.DataSource;
			}
			set
			{
				this.backupTargetBindingSource.DataSource = value;
				// The new target may hold different keys, so the button states are recomputed
				// after every rebinding.
				this.enableDisableControls();
			}
		}
		#endregion


		/// <summary>
		/// With a private key, delete and upload are enabled and import is disabled. Without one,
		/// the reverse applies. Create depends only on the public key being absent. A null data
		/// source leaves all four buttons as they were.
		/// </summary>
		private void enableDisableControls()
		{
			BackupTarget bt = (BackupTarget)this.DataSource;
			if (bt != null)
			{
				cmdDeleteKey.Enabled = (bt.PrivateKey != null);
				cmdImportKey.Enabled = (bt.PrivateKey == null);
				cmdCreateKey.Enabled = (bt.PublicKey == null);
				cmdUploadAuthKey.Enabled = (bt.PrivateKey != null);
			}
		}

		private void cmdTestConnection_Click(object sender, EventArgs e)
		{
			BackupTarget bt = (BackupTarget)this.DataSource;
			Belveza.Net.SFTPSettings settings = new Belveza.Net.SFTPSettings();
			settings.UserName = bt.UserName;
			settings.Password = bt.Password;
			settings.ServerURL = bt.ServerURL;
			// The private key bytes go along with the password, so the test uses whichever
			// credentials the target holds.
			settings.PrivateKeyFileBytes = bt.PrivateKey;


			// The client is disposed by the using block whether or not opening succeeds.
			using (Belveza.Net.SFTPClient sftpc = new SFTPClient(settings))
			{
				try
				{
					sftpc.OpenConnection();
					System.Windows.Forms.MessageBox.Show("Connection successful", "SUCCESS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
				catch (Exception exc)
				{
					// Any failure while opening is caught and shown with its message, so a failed
					// test never propagates out of the click handler.
					System.Windows.Forms.MessageBox.Show("Connection failed:\r\n" + exc.Message, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
		}

		private void cmdImportKey_Click(object sender, EventArgs e)
		{
			BackupTarget bt = (BackupTarget)this.DataSource;

			using (System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog())
			{
				if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// The key comment combines the user name box with the local machine name, for
					// example "FTP4ELO Backup for alice@HOST1".
					string sshMessage = $"FTP4ELO Backup for {this.txtUserName.Text}@{System.Environment.MachineName}";
					byte[] pk = System.IO.File.ReadAllBytes(ofd.FileName);
					byte[] pubKey = null;
					Exception ex1 = null;
					// The key is first read without a passphrase. If that fails, the password box
					// text is tried as the passphrase. Whichever attempt succeeds decides the
					// stored PrivateKeyPassphrase.
					try
					{
						pubKey = SSHTools.GetPublicKey(ofd.FileName, null, sshMessage, true);
						bt.PrivateKeyPassphrase = null;
					}
					catch (Exception){
						try
						{
							pubKey = SSHTools.GetPublicKey(ofd.FileName, this.txtPassword.Text, sshMessage, true);
							bt.PrivateKeyPassphrase = this.txtPassword.Text;
						}catch(Exception ex)
						{
							ex1 = ex;
						}
					}

					// Both keys are stored only if a public key could be derived; the raw file
					// bytes become the private key. If both attempts fail, the target is left
					// unchanged.
					if (pubKey != null)
					{
						bt.PublicKey = pubKey;
						bt.PrivateKey = pk;
						enableDisableControls();
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Error extracting public key.\r\nPlease make sure this is an OpenSSH key not a PuTTy key. Convert the latter one with puttygen", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
				}
			}
		}

		private void cmdDeleteKey_Click(object sender, EventArgs e)
		{
			BackupTarget bt = (BackupTarget)this.DataSource;
			// Both keys are cleared only after the user answers Yes; No leaves the target
			// untouched.
			if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the key?", "QUESTION", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				bt.PrivateKey = null;
				bt.PublicKey = null;
				this.enableDisableControls();
			}
		}

		private void cmdCreateKey_Click(object sender, EventArgs e)
		{
			BackupTarget bt = (BackupTarget)this.DataSource;

			// The temporary name is stamped to the second, for example KeyFile_20240101120000.
			string keyFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"KeyFile_{DateTime.Now:yyyyMMddHHmmss}");

			try
			{
				try
				{
					string keyPass = null;
					string sshMessage = $"FTP4ELO Backup for {this.txtUserName.Text}@{System.Environment.MachineName}";
					// This generates a 4096-bit RSA key with no passphrase, which is why
					// PrivateKeyPassphrase is cleared to match.
					SSHTools.CreateSSHKey(keyFile, 4096, "rsa", keyPass, sshMessage);

					bt.PrivateKeyPassphrase = null;
					bt.PrivateKey = System.IO.File.ReadAllBytes(keyFile);
					// The generated public key is read from the companion file, which has the same
					// name plus ".pub".
					bt.PublicKey = System.IO.File.ReadAllBytes(keyFile + ".pub");
					this.enableDisableControls();
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Error creating the key: " + ex.Message, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
			finally
			{
				// The private key file is removed in every outcome. Errors from deleting it are
				// swallowed so they cannot replace the result already reported.
				if (System.IO.File.Exists(keyFile))
				{
					try
					{
						System.IO.File.Delete(keyFile);
					}
					catch (Exception) { }
				}

			}
		}

		private void cmdUploadAuthKey_Click(object sender, EventArgs e)
		{
			BackupTarget bt = (BackupTarget)this.DataSource;
			SFTPSettings settings = new SFTPSettings();
			settings.UserName = bt.UserName;
			settings.Password = bt.Password;
			settings.ServerURL = bt.ServerURL;

			string publicKeyFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"PubKeyFile_{DateTime.Now:yyyyMMddHHmmss}");
			// The upload call takes a file path, so the stored public key bytes are first written
			// to a temporary file.
			System.IO.File.WriteAllBytes(publicKeyFile, bt.PublicKey);

			try
			{
				SSHTools.UploadAuthorizedKey(publicKeyFile, settings);
				System.Windows.Forms.MessageBox.Show("Upload successful", "SUCCESS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
			catch (Belveza.Net.SFTPKeyAlreadyAuthorizedException)
			{
				// A key that is already authorized is reported as a success rather than an error.
				System.Windows.Forms.MessageBox.Show("Key already authorized", "SUCCESS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show("Upload failed:\r\n" + exc.Message, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

	
		#region IBackgroundTaskControl Member

		/// <summary>
		/// These events are declared to satisfy the interface; nothing in this control raises them.
		/// </summary>
		public event BackgroundTaskHandler BackgroundTaskStarted;
		public event EventHandler BackgroundTaskFinished;

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmdUploadAuthKey = new DevExpress.XtraEditors.SimpleButton();
			this.cmdCreateKey = new DevExpress.XtraEditors.SimpleButton();
			this.cmdDeleteKey = new DevExpress.XtraEditors.SimpleButton();
			this.cmdImportKey = new DevExpress.XtraEditors.SimpleButton();
			this.chkEnabled = new DevExpress.XtraEditors.CheckEdit();
			this.txtAliasName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.cmdTestConnection = new DevExpress.XtraEditors.SimpleButton();
			this.txtPassword = new DevExpress.XtraEditors.TextEdit();
			this.lblPassword = new DevExpress.XtraEditors.LabelControl();
			this.lblPassivePorts = new DevExpress.XtraEditors.LabelControl();
			this.lblIndexServer = new DevExpress.XtraEditors.LabelControl();
			this.txtUserName = new DevExpress.XtraEditors.TextEdit();
			this.txtIndexServer = new DevExpress.XtraEditors.TextEdit();
			this.backupTargetBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtAliasName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtIndexServer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backupTargetBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdUploadAuthKey
			// 
			this.cmdUploadAuthKey.Location = new System.Drawing.Point(237, 185);
			this.cmdUploadAuthKey.Name = "cmdUploadAuthKey";
			this.cmdUploadAuthKey.Size = new System.Drawing.Size(127, 26);
			this.cmdUploadAuthKey.TabIndex = 23;
			this.cmdUploadAuthKey.Text = "Upload key...";
			this.cmdUploadAuthKey.Click += new System.EventHandler(this.cmdUploadAuthKey_Click);
			// 
			// cmdCreateKey
			// 
			this.cmdCreateKey.Location = new System.Drawing.Point(237, 153);
			this.cmdCreateKey.Name = "cmdCreateKey";
			this.cmdCreateKey.Size = new System.Drawing.Size(127, 26);
			this.cmdCreateKey.TabIndex = 22;
			this.cmdCreateKey.Text = "Create key...";
			this.cmdCreateKey.Click += new System.EventHandler(this.cmdCreateKey_Click);
			// 
			// cmdDeleteKey
			// 
			this.cmdDeleteKey.Location = new System.Drawing.Point(95, 217);
			this.cmdDeleteKey.Name = "cmdDeleteKey";
			this.cmdDeleteKey.Size = new System.Drawing.Size(127, 26);
			this.cmdDeleteKey.TabIndex = 21;
			this.cmdDeleteKey.Text = "Delete key...";
			this.cmdDeleteKey.Click += new System.EventHandler(this.cmdDeleteKey_Click);
			// 
			// cmdImportKey
			// 
			this.cmdImportKey.Location = new System.Drawing.Point(95, 185);
			this.cmdImportKey.Name = "cmdImportKey";
			this.cmdImportKey.Size = new System.Drawing.Size(127, 26);
			this.cmdImportKey.TabIndex = 20;
			this.cmdImportKey.Text = "Key import...";
			this.cmdImportKey.Click += new System.EventHandler(this.cmdImportKey_Click);
			// 
			// chkEnabled
			// 
			this.chkEnabled.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.backupTargetBindingSource, "Enabled", true));
			this.chkEnabled.Location = new System.Drawing.Point(256, 39);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.Properties.Caption = "Enable backup target";
			this.chkEnabled.Size = new System.Drawing.Size(131, 19);
			this.chkEnabled.TabIndex = 19;
			// 
			// txtAliasName
			// 
			this.txtAliasName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.backupTargetBindingSource, "Alias", true));
			this.txtAliasName.Location = new System.Drawing.Point(95, 98);
			this.txtAliasName.Name = "txtAliasName";
			this.txtAliasName.Size = new System.Drawing.Size(145, 20);
			this.txtAliasName.TabIndex = 7;
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(10, 101);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(51, 13);
			this.labelControl3.TabIndex = 6;
			this.labelControl3.Text = "Alias name";
			// 
			// cmdTestConnection
			// 
			this.cmdTestConnection.Location = new System.Drawing.Point(95, 153);
			this.cmdTestConnection.Name = "cmdTestConnection";
			this.cmdTestConnection.Size = new System.Drawing.Size(127, 26);
			this.cmdTestConnection.TabIndex = 16;
			this.cmdTestConnection.Text = "Test connection...";
			this.cmdTestConnection.Click += new System.EventHandler(this.cmdTestConnection_Click);
			// 
			// txtPassword
			// 
			this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.backupTargetBindingSource, "Password", true));
			this.txtPassword.Location = new System.Drawing.Point(95, 61);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Properties.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(145, 20);
			this.txtPassword.TabIndex = 5;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(10, 64);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(46, 13);
			this.lblPassword.TabIndex = 4;
			this.lblPassword.Text = "Password";
			// 
			// lblPassivePorts
			// 
			this.lblPassivePorts.Location = new System.Drawing.Point(10, 40);
			this.lblPassivePorts.Name = "lblPassivePorts";
			this.lblPassivePorts.Size = new System.Drawing.Size(51, 13);
			this.lblPassivePorts.TabIndex = 2;
			this.lblPassivePorts.Text = "User name";
			// 
			// lblIndexServer
			// 
			this.lblIndexServer.Location = new System.Drawing.Point(10, 16);
			this.lblIndexServer.Name = "lblIndexServer";
			this.lblIndexServer.Size = new System.Drawing.Size(55, 13);
			this.lblIndexServer.TabIndex = 0;
			this.lblIndexServer.Text = "Server-URL";
			// 
			// txtUserName
			// 
			this.txtUserName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.backupTargetBindingSource, "UserName", true));
			this.txtUserName.Location = new System.Drawing.Point(95, 37);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(145, 20);
			this.txtUserName.TabIndex = 3;
			// 
			// txtIndexServer
			// 
			this.txtIndexServer.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.backupTargetBindingSource, "ServerURL", true));
			this.txtIndexServer.Location = new System.Drawing.Point(95, 13);
			this.txtIndexServer.Name = "txtIndexServer";
			this.txtIndexServer.Size = new System.Drawing.Size(292, 20);
			this.txtIndexServer.TabIndex = 1;
			// 
			// backupTargetBindingSource
			// 
			this.backupTargetBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.BackupTarget);
			// 
			// BackupTargetControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmdUploadAuthKey);
			this.Controls.Add(this.cmdCreateKey);
			this.Controls.Add(this.cmdDeleteKey);
			this.Controls.Add(this.cmdImportKey);
			this.Controls.Add(this.chkEnabled);
			this.Controls.Add(this.txtAliasName);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.cmdTestConnection);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.lblPassivePorts);
			this.Controls.Add(this.lblIndexServer);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.txtIndexServer);
			this.Name = "BackupTargetControl";
			this.Size = new System.Drawing.Size(400, 276);
			((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtAliasName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtIndexServer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backupTargetBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
