/*
 * Edits a list of regex definitions in a grid sorted ascending by Rank. DataSource binds the grid
 * to the Definitions of a RegexDefinitionFile. The test-samples cell has a glyph button that
 * commits the pending edit and checks that pattern and samples are both non-empty. It then runs
 * each sample line against the focused row's RegexDefinition.GetRegex and lists True or False per
 * line in an info box. Empty input and any exception go to an alert box instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Forms;
using Belveza.Diagnostics;
using System.Text.RegularExpressions;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class RegexDefinitionListControl : ListControl,IDataSourceControl
    {
        private BindingSource bsRegeExDefinitions;
        private GridControl gcRegexDefinitions;
        private GridView gvRegExDefinitions;
        private GridColumn colRegex;
        private GridColumn colRank;
        private GridColumn colIsDirty;
        private GridColumn colCaption;
        private RepositoryItemButtonEdit reBtnEditRegEx;
        private GridColumn colTestSamples;
        private RepositoryItemMemoExEdit reMemoTestSamples;
        private GridColumn colIgnoreCase;
        private GridColumn colMultiLine;
        private GridColumn colSingleLine;

        public RegexDefinitionListControl()
        {
            m_dataSource = null;
            components = null;
			// InitializeComponent creates gcRegexDefinitions, so it must precede HookGridControl,
			// which would otherwise receive null.
			this.InitializeComponent();

			Text = "Regex-Definitions";            
            HookGridControl(gcRegexDefinitions,typeof(RegexDefinition),typeof(RegexDefinitionListControl));
            DisableEdit();
            DisableNew();
        }

        #region IDataSourceControl Members

        private object m_dataSource;
        private IContainer components;

        public object DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                m_dataSource = value;
                // Because of the as-cast, null or any other type is stored and returned by the
                // getter, but bsRegeExDefinitions keeps whatever list it was bound to before.
                RegexDefinitionFile ifile = value as RegexDefinitionFile;
                if (ifile != null)
                {
                    bsRegeExDefinitions.DataSource = ifile.Definitions;
                }
            }
        }

        #endregion

        private void reMemoTestSamples_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // reMemoTestSamples has a Combo button and a Glyph button, and only the Glyph one
            // starts the test. The Glyph "test" button on reBtnEditRegEx is not wired to this
            // handler.
            if(e.Button.Kind==DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                // CloseEditor posts the text still being typed into the active cell, so the reads
                // below see the editor's current content rather than the last committed value.
                gvRegExDefinitions.CloseEditor();
                // A non-string cell value becomes null here and is then treated like an empty
                // field.
                string regex = gvRegExDefinitions.GetFocusedRowCellValue(colRegex) as string;
                string testSamples = gvRegExDefinitions.GetFocusedRowCellValue(colTestSamples) as string;
                RegexDefinition rd = gvRegExDefinitions.GetFocusedRow() as RegexDefinition;
                
                // The Regex cell text is only checked for emptiness; the pattern actually matched
                // comes from the focused RegexDefinition through GetRegex.
                if (string.IsNullOrEmpty(regex) || string.IsNullOrEmpty(testSamples))
                {
                    #region Missing Input Alert Box
                    DialogTools.ShowAlertBox("Regex or test samples field is empty", null, false);
                    #endregion
                }
                else
                {
                    // Anything thrown by GetRegex, Split or IsMatch, including a null rd, is
                    // caught below and reported as an alert.
                    try
                    {
                        Regex expression = rd.GetRegex();
                        // This splits on "\r\n", '\n' or '\r': "a\r\n\r\nb" gives "a" and "b".
                        // Only zero-length entries are dropped.
                        string[] samples = testSamples.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder messageText = new StringBuilder();
                        messageText.AppendLine("The following samples have been tested");
                        messageText.AppendLine(string.Empty);
                        // For the samples "abc" and "x1" against the pattern \d, the lines are " -
                        // abc --> False" and " - x1 --> True". Each sample is matched on its own,
                        // so whitespace-only lines are tested too.
                        for (int i = 0; i < samples.Length; i++)
                        {
                            bool isMatch = expression.IsMatch(samples[i]);
                            messageText.AppendLine(" - " + samples[i] + " --> " + isMatch.ToString());
                        }
                        DialogTools.ShowInfoBox(messageText.ToString(), null, false);                        
                    }
                    catch (Exception ex)
                    {
                        // Only the exception's Message is shown; the exception type and stack are
                        // dropped.
                        DialogTools.ShowAlertBox("Error evaluating regular expression: " + ex.Message, null, false);
                    }
                }
            }
        }        

        protected override void Dispose(bool disposing)
        {
            // components is the container passed to bsRegeExDefinitions in InitializeComponent, so
            // disposing it also disposes that binding source.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegexDefinitionListControl));
            SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions3 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject9 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject10 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject11 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject12 = new SerializableAppearanceObject();
            this.bsRegeExDefinitions = new BindingSource(this.components);
            this.gcRegexDefinitions = new GridControl();
            this.gvRegExDefinitions = new GridView();
            this.colRegex = new GridColumn();
            this.reBtnEditRegEx = new RepositoryItemButtonEdit();
            this.colRank = new GridColumn();
            this.colCaption = new GridColumn();
            this.colIsDirty = new GridColumn();
            this.colTestSamples = new GridColumn();
            this.reMemoTestSamples = new RepositoryItemMemoExEdit();
            this.colIgnoreCase = new GridColumn();
            this.colMultiLine = new GridColumn();
            this.colSingleLine = new GridColumn();
            ((ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((ISupportInitialize)(this.bsRegeExDefinitions)).BeginInit();
            ((ISupportInitialize)(this.gcRegexDefinitions)).BeginInit();
            ((ISupportInitialize)(this.gvRegExDefinitions)).BeginInit();
            ((ISupportInitialize)(this.reBtnEditRegEx)).BeginInit();
            ((ISupportInitialize)(this.reMemoTestSamples)).BeginInit();
            this.SuspendLayout();
            // 
            // bsRegeExDefinitions
            // 
            this.bsRegeExDefinitions.DataSource = typeof(RegexDefinition);
            // 
            // gcRegexDefinitions
            // 
            this.gcRegexDefinitions.DataSource = this.bsRegeExDefinitions;
            this.gcRegexDefinitions.Dock = DockStyle.Fill;
            this.gcRegexDefinitions.Location = new Point(0, 0);
            this.gcRegexDefinitions.MainView = this.gvRegExDefinitions;
            this.gcRegexDefinitions.Name = "gcRegexDefinitions";
            this.gcRegexDefinitions.RepositoryItems.AddRange(new RepositoryItem[] {
            this.reBtnEditRegEx,
            this.reMemoTestSamples});
            this.gcRegexDefinitions.Size = new Size(823, 544);
            this.gcRegexDefinitions.TabIndex = 4;
            this.gcRegexDefinitions.ViewCollection.AddRange(new BaseView[] {
            this.gvRegExDefinitions});
            // 
            // gvRegExDefinitions
            // 
            this.gvRegExDefinitions.Columns.AddRange(new GridColumn[] {
            this.colRegex,
            this.colRank,
            this.colCaption,
            this.colIsDirty,
            this.colTestSamples,
            this.colIgnoreCase,
            this.colMultiLine,
            this.colSingleLine});
            this.gvRegExDefinitions.GridControl = this.gcRegexDefinitions;
            this.gvRegExDefinitions.Name = "gvRegExDefinitions";
            this.gvRegExDefinitions.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gvRegExDefinitions.SortInfo.AddRange(new GridColumnSortInfo[] {
            new GridColumnSortInfo(this.colRank, ColumnSortOrder.Ascending)});
            // 
            // colRegex
            // 
            this.colRegex.ColumnEdit = this.reBtnEditRegEx;
            this.colRegex.FieldName = "Regex";
            this.colRegex.Name = "colRegex";
            this.colRegex.Visible = true;
            this.colRegex.VisibleIndex = 0;
            this.colRegex.Width = 255;
            // 
            // reBtnEditRegEx
            // 
            this.reBtnEditRegEx.AutoHeight = false;
            editorButtonImageOptions2.SvgImage = ((SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
            editorButtonImageOptions2.SvgImageSize = new Size(10, 10);
            this.reBtnEditRegEx.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Ellipsis, "", -1, true, true, false, editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", "edit", null, ToolTipAnchor.Default),
            new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", "test", null, ToolTipAnchor.Default)});
            this.reBtnEditRegEx.Name = "reBtnEditRegEx";
            // 
            // colRank
            // 
            this.colRank.FieldName = "Rank";
            this.colRank.Name = "colRank";
            this.colRank.Visible = true;
            this.colRank.VisibleIndex = 3;
            this.colRank.Width = 221;
            // 
            // colCaption
            // 
            this.colCaption.Caption = "Caption";
            this.colCaption.FieldName = "Caption";
            this.colCaption.Name = "colCaption";
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 2;
            this.colCaption.Width = 122;
            // 
            // colIsDirty
            // 
            this.colIsDirty.FieldName = "IsDirty";
            this.colIsDirty.Name = "colIsDirty";
            // 
            // colTestSamples
            // 
            this.colTestSamples.Caption = "Test-Samples";
            this.colTestSamples.ColumnEdit = this.reMemoTestSamples;
            this.colTestSamples.FieldName = "TestSamples";
            this.colTestSamples.Name = "colTestSamples";
            this.colTestSamples.Visible = true;
            this.colTestSamples.VisibleIndex = 1;
            this.colTestSamples.Width = 100;
            // 
            // reMemoTestSamples
            // 
            this.reMemoTestSamples.AutoHeight = false;
            editorButtonImageOptions3.SvgImage = ((SvgImage)(resources.GetObject("editorButtonImageOptions3.SvgImage")));
            editorButtonImageOptions3.SvgImageSize = new Size(10, 10);
            this.reMemoTestSamples.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo),
            new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new KeyShortcut(Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, ToolTipAnchor.Default)});
            this.reMemoTestSamples.Name = "reMemoTestSamples";
            this.reMemoTestSamples.ButtonClick += new ButtonPressedEventHandler(this.reMemoTestSamples_ButtonClick);
            // 
            // colIgnoreCase
            // 
            this.colIgnoreCase.Caption = "I";
            this.colIgnoreCase.FieldName = "IgnoreCase";
            this.colIgnoreCase.Name = "colIgnoreCase";
            this.colIgnoreCase.ToolTip = "Ignore case";
            this.colIgnoreCase.Visible = true;
            this.colIgnoreCase.VisibleIndex = 4;
            this.colIgnoreCase.Width = 29;
            // 
            // colMultiLine
            // 
            this.colMultiLine.Caption = "M";
            this.colMultiLine.FieldName = "MultiLine";
            this.colMultiLine.Name = "colMultiLine";
            this.colMultiLine.ToolTip = "Multi line";
            this.colMultiLine.Visible = true;
            this.colMultiLine.VisibleIndex = 5;
            this.colMultiLine.Width = 29;
            // 
            // colSingleLine
            // 
            this.colSingleLine.Caption = "S";
            this.colSingleLine.FieldName = "SingleLine";
            this.colSingleLine.Name = "colSingleLine";
            this.colSingleLine.ToolTip = "Single line";
            this.colSingleLine.Visible = true;
            this.colSingleLine.VisibleIndex = 6;
            this.colSingleLine.Width = 42;
            // 
            // RegexDefinitionListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcRegexDefinitions);
            this.Name = "RegexDefinitionListControl";
            this.Size = new Size(823, 544);
            this.Controls.SetChildIndex(this.gcRegexDefinitions, 0);
            ((ISupportInitialize)(this.popupMenu1)).EndInit();
            ((ISupportInitialize)(this.bsRegeExDefinitions)).EndInit();
            ((ISupportInitialize)(this.gcRegexDefinitions)).EndInit();
            ((ISupportInitialize)(this.gvRegExDefinitions)).EndInit();
            ((ISupportInitialize)(this.reBtnEditRegEx)).EndInit();
            ((ISupportInitialize)(this.reMemoTestSamples)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
