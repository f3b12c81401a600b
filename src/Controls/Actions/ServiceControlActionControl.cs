/*
 * Lets a user edit a ServiceControlAction's ServiceName and ControlCode through a binding source
 * whose data object callers supply via DataSource. The browse button lists installed Windows
 * services in a FormList dialog and copies the chosen service's name into the bound text box.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Belveza.Ftp4Elo.Configuration.UI.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
	public class ServiceControlActionControl : XtraUserControl, IDataSourceControl
	{
		private SimpleButton cmdBrowse;
		private PanelControl panelControl1;
		private PanelControl pcTextbox1;
		private TextEdit txtServiceName;
		private DevExpress.XtraEditors.LabelControl lblXslStylesheet;
		private DevExpress.XtraEditors.PanelControl panelTop;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.ComboBoxEdit cmbControlCode;
		private System.Windows.Forms.BindingSource serviceControlActionBindingSource;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceControlActionControl"/> class.
		/// </summary>
		public ServiceControlActionControl()
		{
			InitializeComponent();
			// Read after InitializeComponent sets Size to 315x122, so the control cannot shrink
			// below its designed layout.
			this.MinimumSize = Size;
		}

		/// <summary>
		/// Until a caller sets this, the binding source holds only the ServiceControlAction type,
		/// so the bindings know the property names but have no object to edit.
		/// </summary>
		public object DataSource
		{
			get { return serviceControlActionBindingSource.DataSource; }
			set { serviceControlActionBindingSource.DataSource = value; }
		}

		private void cmdBrowse_Click(object sender, EventArgs e)
		{
			var services = System.ServiceProcess.ServiceController.GetServices();
			using FormList frm = new FormList { DataSource = services };
			if (frm.ShowDialog() == DialogResult.OK) {
				// The cast assumes Result is one of the ServiceController objects passed in as the
				// dialog's DataSource.
				System.ServiceProcess.ServiceController selectedService = (System.ServiceProcess.ServiceController)frm.Result;
				txtServiceName.Text = selectedService.ServiceName;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			cmdBrowse = new SimpleButton();
			panelControl1 = new PanelControl();
			pcTextbox1 = new PanelControl();
			txtServiceName = new TextEdit();
			serviceControlActionBindingSource = new BindingSource();
			lblXslStylesheet = new DevExpress.XtraEditors.LabelControl();
			panelTop = new DevExpress.XtraEditors.PanelControl();
			panelControl2 = new DevExpress.XtraEditors.PanelControl();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			panelControl3 = new DevExpress.XtraEditors.PanelControl();
			cmbControlCode = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
			panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pcTextbox1).BeginInit();
			pcTextbox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)txtServiceName.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)serviceControlActionBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)panelTop).BeginInit();
			panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)panelControl2).BeginInit();
			panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)panelControl3).BeginInit();
			panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)cmbControlCode.Properties).BeginInit();
			SuspendLayout();
			//
			// cmdBrowse
			//
			cmdBrowse.Location = new System.Drawing.Point(6, 1);
			cmdBrowse.Margin = new Padding(3, 4, 3, 4);
			cmdBrowse.Name = "cmdBrowse";
			cmdBrowse.Size = new System.Drawing.Size(31, 22);
			cmdBrowse.TabIndex = 1;
			cmdBrowse.Text = "...";
			cmdBrowse.Click += cmdBrowse_Click;
			//
			// panelControl1
			//
			panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelControl1.Controls.Add(cmdBrowse);
			panelControl1.Dock = DockStyle.Right;
			panelControl1.Location = new System.Drawing.Point(266, 6);
			panelControl1.Margin = new Padding(3, 4, 3, 4);
			panelControl1.Name = "panelControl1";
			panelControl1.Size = new System.Drawing.Size(44, 25);
			panelControl1.TabIndex = 2;
			//
			// pcTextbox1
			//
			pcTextbox1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			pcTextbox1.Controls.Add(txtServiceName);
			pcTextbox1.Controls.Add(panelControl1);
			pcTextbox1.Dock = DockStyle.Top;
			pcTextbox1.Location = new System.Drawing.Point(0, 25);
			pcTextbox1.Margin = new Padding(3, 4, 3, 4);
			pcTextbox1.Name = "pcTextbox1";
			pcTextbox1.Padding = new Padding(22, 6, 5, 5);
			pcTextbox1.Size = new System.Drawing.Size(315, 36);
			pcTextbox1.TabIndex = 4;
			//
			// txtServiceName
			//
			txtServiceName.DataBindings.Add(new Binding("Text", serviceControlActionBindingSource, "ServiceName", true));
			txtServiceName.Dock = DockStyle.Fill;
			txtServiceName.Location = new System.Drawing.Point(22, 6);
			txtServiceName.Margin = new Padding(3, 4, 3, 4);
			txtServiceName.Name = "txtServiceName";
			txtServiceName.Size = new System.Drawing.Size(244, 22);
			txtServiceName.TabIndex = 0;
			//
			// serviceControlActionBindingSource
			//
			serviceControlActionBindingSource.DataSource = typeof(ServiceControlAction);
			//
			// lblXslStylesheet
			//
			lblXslStylesheet.Location = new System.Drawing.Point(8, 4);
			lblXslStylesheet.Margin = new Padding(3, 4, 3, 4);
			lblXslStylesheet.Name = "lblXslStylesheet";
			lblXslStylesheet.Size = new System.Drawing.Size(99, 16);
			lblXslStylesheet.TabIndex = 1;
			lblXslStylesheet.Text = "Windows-Service";
			//
			// panelTop
			//
			panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelTop.Controls.Add(this.lblXslStylesheet);
			panelTop.Dock = DockStyle.Top;
			panelTop.Location = new System.Drawing.Point(0, 0);
			panelTop.Margin = new Padding(3, 4, 3, 4);
			panelTop.Name = "panelTop";
			panelTop.Size = new System.Drawing.Size(315, 25);
			panelTop.TabIndex = 5;
			//
			// panelControl2
			//
			panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelControl2.Controls.Add(labelControl1);
			panelControl2.Dock = DockStyle.Top;
			panelControl2.Location = new System.Drawing.Point(0, 61);
			panelControl2.Margin = new Padding(3, 4, 3, 4);
			panelControl2.Name = "panelControl2";
			panelControl2.Size = new System.Drawing.Size(315, 25);
			panelControl2.TabIndex = 6;
			//
			// labelControl1
			//
			labelControl1.Location = new System.Drawing.Point(8, 4);
			labelControl1.Margin = new Padding(3, 4, 3, 4);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new System.Drawing.Size(75, 16);
			labelControl1.TabIndex = 1;
			labelControl1.Text = "Control-Code";
			//
			// panelControl3
			//
			panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelControl3.Controls.Add(cmbControlCode);
			panelControl3.Dock = DockStyle.Top;
			panelControl3.Location = new System.Drawing.Point(0, 86);
			panelControl3.Margin = new Padding(3, 4, 3, 4);
			panelControl3.Name = "panelControl3";
			panelControl3.Padding = new Padding(22, 6, 5, 5);
			panelControl3.Size = new System.Drawing.Size(315, 36);
			panelControl3.TabIndex = 7;
			//
			// cmbControlCode
			//
			cmbControlCode.DataBindings.Add(new Binding("Text", serviceControlActionBindingSource, "ControlCode", true));
			cmbControlCode.Dock = DockStyle.Left;
			cmbControlCode.Location = new System.Drawing.Point(22, 6);
			cmbControlCode.Margin = new Padding(3, 4, 3, 4);
			cmbControlCode.Name = "cmbControlCode";
			cmbControlCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cmbControlCode.Properties.Items.AddRange(new object[] { "stop", "start", "restart" });
			cmbControlCode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cmbControlCode.Size = new System.Drawing.Size(146, 22);
			cmbControlCode.TabIndex = 0;
			//
			// ServiceControlActionControl
			//
			AutoScaleDimensions = new System.Drawing.SizeF(7f, 16f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(panelControl3);
			Controls.Add(panelControl2);
			Controls.Add(pcTextbox1);
			Controls.Add(panelTop);
			Margin = new Padding(3, 4, 3, 4);
			Name = "ServiceControlActionControl";
			Size = new System.Drawing.Size(315, 122);
			((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
			panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pcTextbox1).EndInit();
			pcTextbox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)txtServiceName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)serviceControlActionBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)panelTop).EndInit();
			panelTop.ResumeLayout(false);
			panelTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)panelControl2).EndInit();
			panelControl2.ResumeLayout(false);
			panelControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)panelControl3).EndInit();
			panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)cmbControlCode.Properties).EndInit();
			ResumeLayout(false);

		}
	}
}
