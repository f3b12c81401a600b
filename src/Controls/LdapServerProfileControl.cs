/*
 * Edits one LDAP server profile. The designer's binding source feeds the simple editors, while the
 * two grids are bound separately to the profile's org-unit and group-mapping lists. The
 * constructor fills the primary-key choices from the enum and the credential lookup from the JSON
 * credential store. Setting DataSource afterwards rebinds all of them.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Ftp4Elo.Configuration.Security;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls;

public partial class LdapServerProfileControl : XtraUserControl, IDataSourceControl
{
    public LdapServerProfileControl()
    {
        InitializeComponent();

        // The designer size of 620x520 becomes the minimum, so the layout can grow but not shrink
        // below it.
        MinimumSize = Size;

        // Primary key combo
        cmbPrimaryKey.Properties.Items.AddRange(Enum.GetValues(typeof(LdapPrimaryKeyField)));

        // Credential lookup from the JSON credential store
        var store = (CredentialStoreFile)JsonConfigStore.GetSingleton().Query<CredentialStoreFile>();
        // The lookup stores the chosen credential's Id in CredentialId while showing its UserName,
        // with user and domain columns in the dropdown.
        leCredential.Properties.DataSource   = store.UserCredentials;
        leCredential.Properties.ValueMember  = "Id";
        leCredential.Properties.DisplayMember = "UserName";
        leCredential.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(
            "UserName",   "User name", 120));
        leCredential.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(
            "DomainName", "Domain",    100));

        // Both grids: allow new rows (single new-item row at the bottom)
        gvOrgUnits.OptionsView.NewItemRowPosition   = NewItemRowPosition.Bottom;
        gvGroupMappings.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;

        // Delete key removes selected row in both grids
        gvOrgUnits.KeyDown    += grid_KeyDown;
        gvGroupMappings.KeyDown += grid_KeyDown;
    }

    private void grid_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Delete) return;
        // Only the Delete key with at least one selected row removes anything.
        if (sender is GridView gv && gv.GetSelectedRows().Length > 0)
            gv.DeleteSelectedRows();
    }

    public object DataSource
    {
        get => profileBindingSource.DataSource;
        set
        {
            profileBindingSource.DataSource = value;

            // Any value that is not an LdapServerProfile, null included, gives both grids a null
            // source and empties them.
            var profile = value as LdapServerProfile;
            gcOrgUnits.DataSource      = profile?.OrgUnits;
            gcGroupMappings.DataSource = profile?.GroupMappings;
        }
    }
}
