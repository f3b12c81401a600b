using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The LDAP servers of an LDAP import action (its Servers list) in a read-only grid; New, Edit
    /// and Delete go through ListControl, which opens LdapServerProfileControl in the data dialog.
    /// </summary>
    public class LdapServerProfileListControl : ListControl, IDataSourceControl
    {
        private readonly GridControl gcServers = new GridControl();
        private readonly GridView gvServers = new GridView();

        public LdapServerProfileListControl()
        {
            gcServers.Dock = DockStyle.Fill;
            gcServers.MainView = gvServers;
            gcServers.ViewCollection.Add(gvServers);
            gvServers.GridControl = gcServers;
            gvServers.OptionsBehavior.Editable = false;
            gvServers.OptionsSelection.MultiSelect = true;
            gvServers.OptionsView.ShowGroupPanel = false;
            AddColumn("Alias", nameof(LdapServerProfile.Name));
            AddColumn("Server", nameof(LdapServerProfile.Server));
            AddColumn("Primary key", nameof(LdapServerProfile.PrimaryKey));
            Controls.Add(gcServers);
            Controls.SetChildIndex(gcServers, 0);
            Text = "LDAP servers";

            HookGridControl(gcServers, typeof(LdapServerProfile), typeof(LdapServerProfileControl));
        }

        /// <summary>
        /// The action's list of LdapServerProfile.
        /// </summary>
        public object DataSource
        {
            get { return gcServers.DataSource; }
            set { gcServers.DataSource = value; }
        }

        private void AddColumn(string caption, string fieldName)
        {
            GridColumn column = new GridColumn();
            column.Caption = caption;
            column.FieldName = fieldName;
            column.Visible = true;
            column.VisibleIndex = gvServers.Columns.Count;
            gvServers.Columns.Add(column);
        }
    }
}
