/*
 * Shows the LPR port settings of a server configuration in a grid list. The constructor builds the
 * designer layout, gives Caption, Description and Text the same string, hands the grid to the base
 * ListControl through HookGridControl, and then calls DisableEdit and DisableNew. Assigning
 * DataSource stores the raw object and binds the grid's binding source to that object's LPRPorts
 * collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Forms;
using Belveza.Diagnostics;
using Belveza.Security;
using LPRPortSettings=Belveza.Ftp4Elo.Configuration.LPRPortSettings;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class PrinterEmulationControl : ListControl
    {
        private BindingSource lPRPortSettingsBindingSource;
        private GridControl gridControl1;
        private GridView gridView1;
        private BindingSource bindingSource1;
        private GridColumn colAliasName;
        private GridColumn colEnabled;
        private GridColumn colMode;
        private GridColumn colPort;
        private GridColumn colOutputDir;
        private GridColumn colParentConfig;

        private object m_dataSource = null;
        private IContainer components = null;

        public PrinterEmulationControl()
        {
            // InitializeComponent creates gridControl1, so it has to run before HookGridControl,
            // which would otherwise receive null.
            InitializeComponent();
            Caption = "Printer emulation";
            Description = Caption;
            ((Control)this).Text = Caption;
            HookGridControl(gridControl1);
            DisableEdit();
            DisableNew();
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                // The value is cast directly, so a non-ServerConfig value throws
                // InvalidCastException and null throws NullReferenceException on LPRPorts. In both
                // cases m_dataSource has already been replaced.
                bindingSource1.DataSource = ((ServerConfig)value).LPRPorts;
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lPRPortSettingsBindingSource = new BindingSource();
            this.gridControl1 = new GridControl();
            this.bindingSource1 = new BindingSource();
            this.gridView1 = new GridView();
            this.colAliasName = new GridColumn();
            this.colEnabled = new GridColumn();
            this.colMode = new GridColumn();
            this.colPort = new GridColumn();
            this.colOutputDir = new GridColumn();
            this.colParentConfig = new GridColumn();
            ((ISupportInitialize)(this.lPRPortSettingsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.gridControl1)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // lPRPortSettingsBindingSource
            // 
            this.lPRPortSettingsBindingSource.DataSource = typeof(LPRPortSettings);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.bindingSource1;
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.Location = new Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ShowOnlyPredefinedDetails = true;
            this.gridControl1.Size = new Size(609, 365);
            this.gridControl1.TabIndex = 15;
            this.gridControl1.ViewCollection.AddRange(new BaseView[] {
            this.gridView1});
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(LPRPortSettings);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new GridColumn[] {
            this.colAliasName,
            this.colEnabled,
            this.colMode,
            this.colPort,
            this.colOutputDir,
            this.colParentConfig});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colAliasName
            // 
            this.colAliasName.FieldName = "AliasName";
            this.colAliasName.Name = "colAliasName";
            this.colAliasName.Visible = true;
            this.colAliasName.VisibleIndex = 1;
            this.colAliasName.Width = 150;
            // 
            // colEnabled
            // 
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Visible = true;
            this.colEnabled.VisibleIndex = 0;
            this.colEnabled.Width = 57;
            // 
            // colMode
            // 
            this.colMode.FieldName = "Mode";
            this.colMode.Name = "colMode";
            this.colMode.Width = 106;
            // 
            // colPort
            // 
            this.colPort.FieldName = "Port";
            this.colPort.Name = "colPort";
            this.colPort.OptionsColumn.FixedWidth = true;
            this.colPort.Visible = true;
            this.colPort.VisibleIndex = 2;
            this.colPort.Width = 90;
            // 
            // colOutputDir
            // 
            this.colOutputDir.FieldName = "OutputDir";
            this.colOutputDir.Name = "colOutputDir";
            this.colOutputDir.Visible = true;
            this.colOutputDir.VisibleIndex = 3;
            this.colOutputDir.Width = 294;
            // 
            // colParentConfig
            // 
            this.colParentConfig.FieldName = "ParentConfig";
            this.colParentConfig.Name = "colParentConfig";
            this.colParentConfig.Width = 112;
            // 
            // PrinterEmulationControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Name = "PrinterEmulationControl";
            this.Size = new Size(609, 365);
            this.Controls.SetChildIndex(this.gridControl1, 0);
            ((ISupportInitialize)(this.lPRPortSettingsBindingSource)).EndInit();
            ((ISupportInitialize)(this.gridControl1)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
