/*
 * Edits the keywording part of an ImportRule. A fixed-height layout of bound editors sits at the
 * top, and a MetaMappingListControl fills the rest. The DataSource setter binds the rule, then
 * gives the mapping list the rule, the rule's DocType as its mask name and the rule's
 * MetaMappings, in that order. A later DocType edit reaches the mapping list only when the DocType
 * editor is validated, and only if the name differs from the one it already has.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The "Keywording" tab of an import rule: its names, target masks and meta mappings (with
    /// MetaMappingListControl, whose destination lookup follows the rule's DocType).
    /// </summary>
    public class ImportRuleControl : TaggedUserControl, IDataSourceControl
    {
        private readonly BindingSource m_bindingSource = new BindingSource();
        private readonly LayoutControl m_layout = new LayoutControl();
        /// <summary>
        /// Fills the space below the editor layout; its mask name decides which destination fields
        /// it offers.
        /// </summary>
        private readonly MetaMappingListControl m_metaMappings = new MetaMappingListControl();
        /// <summary>
        /// Kept as a field so its Validated event can pass a new mask name to the mapping list.
        /// </summary>
        private readonly TextEdit m_docType = new TextEdit();
        private ImportRule m_importRule;

        public ImportRuleControl()
        {
            Caption = "Edit keywording";
            Description = "Keywording";
            MinimumSize = new Size(640, 520);
            Size = MinimumSize;
            m_layout.Dock = DockStyle.Top;
            // The editor area has a fixed height of 250; the mapping list fills whatever space is
            // left.
            m_layout.Height = 250;
            LayoutControlGroup root = m_layout.Root;
            root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            root.GroupBordersVisible = false;

            AddEditor(root, "Name", new TextEdit(), nameof(ImportRule.DisplayName));
            AddEditor(root, "Document type (mask)", m_docType, nameof(ImportRule.DocType));
            AddEditor(root, "Child document type", new TextEdit(), nameof(ImportRule.ChildDocType));
            AddEditor(root, "Short name", new TextEdit(), nameof(ImportRule.ShortName));
            AddEditor(root, "Document date", new TextEdit(), nameof(ImportRule.XDate));
            AddEditor(root, "Global name", new TextEdit(), nameof(ImportRule.GlobalName));
            AddEditor(root, "Map meta fields automatically", new CheckEdit(), nameof(ImportRule.AutoMapMetaFields));
            AddEditor(root, "Map fields to map data automatically", new CheckEdit(), nameof(ImportRule.AutoMapMapFields));
            // The destination lookup is reloaded once the mask name is left, not on each key.
            m_docType.Validated += (_s, _e) =>
            {
                // A null DocType counts as an empty string. So a rule with no DocType and a list
                // with mask "" cause no reload, and an unchanged name is not reloaded either.
                if (m_importRule != null && m_metaMappings.MaskName != (m_importRule.DocType ?? string.Empty))
                    m_metaMappings.MaskName = m_importRule.DocType ?? string.Empty;
            };

            m_metaMappings.Dock = DockStyle.Fill;
            Controls.Add(m_metaMappings);
            // The fill control is added before the top layout, so docking places the layout first
            // and the mapping list takes the space below it.
            Controls.Add(m_layout);
        }

        public object DataSource
        {
            get { return m_importRule; }
            set
            {
                m_importRule = value as ImportRule;
                // With no rule, the binding source gets the type, so the editors keep their
                // bindings and show empty values.
                m_bindingSource.DataSource = (object)m_importRule ?? typeof(ImportRule);
                m_metaMappings.ImportRule = m_importRule;
                // MaskName before DataSource: the DataSource setter loads the mask's fields.
                m_metaMappings.MaskName = m_importRule?.DocType ?? string.Empty;
                // A null mapping list clears the mapping grid.
                m_metaMappings.DataSource = m_importRule?.MetaMappings;
            }
        }

        /// <summary>
        /// Binds with formatting, writing each change into the rule as it happens.
        /// </summary>
        private void AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName)
        {
            m_layout.Controls.Add(editor);
            editor.DataBindings.Add("EditValue", m_bindingSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            group.AddItem(caption, editor);
        }
    }
}
