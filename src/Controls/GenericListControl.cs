/*
 * Hosts a data grid inside a list control, building the grid from the first non-null IList
 * assigned to DataSource. That first assignment records the list's item type in DataType, creates
 * the grid through the control builder, docks it to fill the control and hooks it to the list
 * control. Later list assignments only rebind the existing grid, and assigning null clears the
 * stored source and unbinds the grid. AllowInlineEdit is read only while the grid is being
 * created, so it must be set before the first list is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Belveza.Forms;
using Belveza.Forms.ControlBuilder;
using Belveza.Forms.Attributes;
using Belveza.Utils;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class GenericListControl : ListControl, IDataSourceControl
    {
        private object m_dataSource;

        private GridControl m_gc;
        private System.Type m_dataType;

        public GenericListControl(string caption = null)
        {
            // A null or empty caption leaves both Text and Caption untouched.
            if (!string.IsNullOrEmpty(caption))
            {
                Text = caption;
                Caption = caption;
            }
        }

        [Browsable(false)] public bool AllowInlineEdit { get; set; }

        [Browsable(false)] public System.Type DataType => m_dataType;

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (ParentForm != null)
            {
            }
        }

        [Browsable(false)]
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                if (value != null)
                {
                    // Assigning a value equal to the current source skips all rebinding.
                    if (!value.Equals(m_dataSource))
                    {
                        m_dataSource = value;
                        // A value that is not an IList is still stored in m_dataSource but never
                        // reaches the grid.
                        IList gridList = value as IList;
                        if (gridList != null)
                        {
                            if (m_gc == null)
                            {
                                var wcb = new WinFormsControlBuilder();
                                bool? canEdit = null;
                                // DataType is taken from the first list only, so a later list with
                                // another item type rebinds the grid without changing DataType.
                                m_dataType = gridList.GetType().GetGenericListItemType(true);
                                if (AllowInlineEdit)
                                    canEdit = true;
                                m_gc = wcb.InstallGrid(gridList, (System.Type)null, (DataViewAttribute)null, canEdit);
                                m_gc.Dock = DockStyle.Fill;
                                m_gc.EnableMasterDetail(false, false, false);
                                m_gc.FullRowSelect(true);
                                Controls.Add(m_gc);
                                this.HookGridControl(m_gc, m_dataType, null);
                                if (AllowInlineEdit)
                                {
                                    DisableEdit();
                                    DisableNew();
                                }
                            }
                            else
                            {
                                m_gc.DataSource = value;
                            }
                        }
                    }
                }
                else
                {
                    // The grid is kept and only unbound, so the next list assignment reuses it
                    // instead of building a new one.
                    m_dataSource = value;
                    if (m_gc != null)
                        m_gc.DataSource = null;
                }
            }
        }
    }
}
