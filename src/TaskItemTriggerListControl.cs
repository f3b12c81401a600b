/*
 * Edits a list of TaskItemTrigger rows in a grid bound through bsTriggers. Start and end times are
 * unbound columns that gvTriggers_CustomUnboundColumnData converts between stored seconds after
 * midnight and a time of today, while the other columns bind straight to trigger properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace Belveza.Ftp4Elo.Configuration.UI;

public partial class TaskItemTriggerListControl : XtraUserControl
{
    #region Constructors

    public TaskItemTriggerListControl()
    {
        InitializeComponent();

        // This needs InitializeComponent to have run, since that creates cmbChecked; each
        // RunInterval value is added unchecked and enabled.
        foreach (RunInterval interval in Enum.GetValues(typeof(RunInterval)))
        {
            cmbChecked.Items.Add(interval, interval.ToString(), System.Windows.Forms.CheckState.Unchecked, true);
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hidden from the designer and not serialized, so the list is set only at run time.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object DataSource
    {
        get => bsTriggers.DataSource;
        set => bsTriggers.DataSource = value;
    }

    #endregion

    #region Events

    private void gcTriggers_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete)
        {
            gcTriggers.DeleteRows();
        }
    }

    private void gvTriggers_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
        // Lowercasing and dropping "col" maps colStartTime to "starttime"; other columns match
        // neither branch.
        string colName = e.Column.Name.ToLower().Replace("col", "");

        TaskItemTrigger item = (TaskItemTrigger)e.Row;

        if (e.IsGetData)
        {
            int? time = null;

            if (colName.CompareTo("starttime") == 0)
            {
                time = item.StartTime;
            }
            else if (colName.CompareTo("endtime") == 0)
            {
                time = item.EndTime;
            }

            if (time != null)
            {
                // For example, 3661 seconds gives 01:01:01 today; with no stored time e.Value
                // stays unset.
                e.Value = DateTime.Today.Add(new TimeSpan(0, 0, time.Value));
            }
        }
        else
        {
            int? time = null;

            if (e.Value != null && !Convert.IsDBNull(e.Value))
            {
                DateTime data = (DateTime)e.Value;
                // Only the time of day is kept, so 02:30:15 gives 9015; null or DBNull clears the
                // field.
                time = (data.Hour * 3600) + (data.Minute * 60) + data.Second;
            }

            if (colName.CompareTo("starttime") == 0)
            {
                item.StartTime = time;
            }
            else if (colName.CompareTo("endtime") == 0)
            {
                item.EndTime = time;
            }
        }
    }

    #endregion
}
