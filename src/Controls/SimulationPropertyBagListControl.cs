/*
 * Shows an ImportRule's SimulationPropertyBags in an upper grid and the Properties of the focused
 * bag in a lower, editable grid with a new-item row. RefreshProperties binds the lower grid to the
 * bag that is currently focused. It runs on a focus change, on a new data source, and after a bag
 * is added or removed. The Add and Remove buttons change the rule's bag list directly, and the
 * Delete key removes the selected property rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The "Simulation" tab of an import rule: its sample property bags (upper grid) and the
    /// properties of the focused bag (lower grid). The first bag is the one the meta mapping
    /// editor offers as source fields.
    /// </summary>
    public class SimulationPropertyBagListControl : TaggedUserControl, IDataSourceControl
    {
        private readonly GridControl m_gcBags = new GridControl();
        private readonly GridView m_gvBags = new GridView();
        private readonly GridControl m_gcProperties = new GridControl();
        private readonly GridView m_gvProperties = new GridView();
        /// <summary>
        /// Null when the data source is not an ImportRule; adding and removing then do nothing.
        /// </summary>
        private ImportRule m_importRule;

        public SimulationPropertyBagListControl()
        {
            Caption = "Edit simulation property bags";
            Description = "Simulation";
            MinimumSize = new Size(560, 420);
            Size = MinimumSize;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            var btnAdd = new SimpleButton { Text = "Add property bag", Width = 130 };
            btnAdd.Click += (_s, _e) => AddPropertyBag();
            var btnRemove = new SimpleButton { Text = "Remove property bag", Width = 130 };
            btnRemove.Click += (_s, _e) => RemoveFocusedPropertyBag();
            buttons.Controls.Add(btnAdd);
            buttons.Controls.Add(btnRemove);

            m_gcBags.MainView = m_gvBags;
            m_gcBags.Dock = DockStyle.Top;
            m_gcBags.Height = 150;
            m_gvBags.OptionsView.ShowGroupPanel = false;
            m_gvBags.Columns.AddVisible(nameof(SimulationPropertyBag.Name), "Name");
            m_gvBags.Columns.AddVisible(nameof(SimulationPropertyBag.Description), "Description");
            m_gvBags.FocusedRowChanged += (_s, _e) => RefreshProperties();

            m_gcProperties.MainView = m_gvProperties;
            m_gcProperties.Dock = DockStyle.Fill;
            m_gvProperties.OptionsView.ShowGroupPanel = false;
            m_gvProperties.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_gvProperties.OptionsSelection.MultiSelect = true;
            m_gvProperties.Columns.AddVisible(nameof(SimulationProperty.Name), "Name");
            m_gvProperties.Columns.AddVisible(nameof(SimulationProperty.Value), "Value");
            var typeEdit = new RepositoryItemComboBox();
            // The Type column is edited with a combo box that lists every SimulationPropertyType
            // value.
            typeEdit.Items.AddRange(Enum.GetValues(typeof(SimulationPropertyType)));
            m_gcProperties.RepositoryItems.Add(typeEdit);
            m_gvProperties.Columns.AddVisible(nameof(SimulationProperty.Type), "Type").ColumnEdit = typeEdit;
            m_gvProperties.KeyDown += (_s, e) =>
            {
                // Checked so that Delete typed while editing a cell goes to the editor instead of
                // removing rows.
                if (e.KeyCode == Keys.Delete && !m_gvProperties.IsEditing)
                    m_gvProperties.DeleteSelectedRows();
            };

            // Added bottom-up: a control added later is docked first, so the order on screen is
            // buttons, bags grid, splitter, and then the properties grid filling the rest.
            Controls.Add(m_gcProperties);
            Controls.Add(new Splitter { Dock = DockStyle.Top });
            Controls.Add(m_gcBags);
            Controls.Add(buttons);
        }

        public object DataSource
        {
            get { return m_importRule; }
            set
            {
                m_importRule = value as ImportRule;
                // A null rule leaves both grids without a source.
                m_gcBags.DataSource = m_importRule?.SimulationPropertyBags;
                RefreshProperties();
            }
        }

        /// <summary>
        /// Adds an empty bag named "Sample n" to the rule and focuses it.
        /// </summary>
        public SimulationPropertyBag AddPropertyBag()
        {
            if (m_importRule == null)
                return null;

            // Named from the count after adding, so two existing bags give "Sample 3". After a
            // removal the new name can equal an existing one.
            var bag = new SimulationPropertyBag { Name = "Sample " + (m_importRule.SimulationPropertyBags.Count + 1) };
            m_importRule.SimulationPropertyBags.Add(bag);
            // The list index is turned into a grid row handle, so focus lands on the new bag's
            // row.
            m_gvBags.FocusedRowHandle = m_gvBags.GetRowHandle(m_importRule.SimulationPropertyBags.IndexOf(bag));
            // Rebinds even when setting the focus raised no change event.
            RefreshProperties();
            return bag;
        }

        private void RemoveFocusedPropertyBag()
        {
            var bag = m_gvBags.GetFocusedRow() as SimulationPropertyBag;
            if (m_importRule == null || bag == null)
                return;
            if (XtraMessageBox.Show("Do you want to delete the property bag '" + bag.Name + "'?", "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // RefreshProperties then binds to whichever bag is focused after the removal.
            m_importRule.SimulationPropertyBags.Remove(bag);
            RefreshProperties();
        }

        private void RefreshProperties()
        {
            var bag = m_gvBags.GetFocusedRow() as SimulationPropertyBag;
            // With no focused bag, as with an empty list or no rule, the property grid gets no
            // source.
            m_gcProperties.DataSource = bag?.Properties;
        }
    }
}
