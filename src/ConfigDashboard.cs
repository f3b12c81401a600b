/*
 * Abstract base for dashboards that show child controls either in DevExpress dock panels or in a
 * plain container control, and that forward context actions to the shown control when it
 * implements IContextControl. Setting ContainerControl, DataSource or RootNode stores the value
 * and then calls an empty virtual hook that subclasses can override. ShowControl chooses the mode
 * by whether DockManager is set, and it also sets InnertCtxControl, whose flag changes are raised
 * again as this dashboard's FlagsChanged.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList.Nodes;
using Belveza.Ftp4Elo.Configuration.UI.Controls;

namespace Belveza.Ftp4Elo.Configuration.UI;

public abstract class ConfigDashboard : IContextControl, IDisposable {

  public DockManager DockManager { get; set; }

  protected object m_dataSource = null;
  public Control ContainerControl {
    get => m_containerControl;

    set {
      m_containerControl = value;
      OnContainerControlChanged();
    }
  }

  public object DataSource {
    get => m_dataSource;

    set {
      m_dataSource = value;
      OnDataSourceChanged();
    }
  }

  protected static string m_licenseeName;

  /// <summary>
  /// Static, so one licensee name is shared by every dashboard instance.
  /// </summary>
  public static string LicenseeName { get => m_licenseeName; set => m_licenseeName = value; }

  public virtual void Dispose() {
  }

  protected Control m_containerControl = null;

  protected IContextControl m_innerCtxControl = null;
  public IContextControl InnertCtxControl {
    get => m_innerCtxControl; 
    // Unsubscribes from the old control before replacing it, so a control that is no longer shown
    // stops raising this dashboard's event. FlagsChanged is raised even when the same value is set
    // again.
    set {
      if (m_innerCtxControl != null) {
        m_innerCtxControl.FlagsChanged -= m_innerCtxControl_FlagsChanged;
      }
      m_innerCtxControl = value;
      if (m_innerCtxControl != null) {
        m_innerCtxControl.FlagsChanged += m_innerCtxControl_FlagsChanged;
      }
      FlagsChanged?.Invoke(this, EventArgs.Empty);
    }
  }

  private void m_innerCtxControl_FlagsChanged(object sender, EventArgs e) {
    FlagsChanged?.Invoke(this, EventArgs.Empty);
  }
  protected TreeListNode m_rootNode = null;
  public Form MainForm { get => m_mainForm; set => m_mainForm = value; }

  protected Form m_mainForm = null;
  public TreeListNode RootNode { get => m_rootNode; set {
      m_rootNode = value;
      OnRootNodeChanged();
    }
  }

  protected virtual void OnContainerControlChanged() {

  }
  protected virtual void OnDataSourceChanged() {

  }

  protected virtual void OnRootNodeChanged() {

  }

  /// <summary>
  /// A control that does not implement IContextControl clears the inner control, so Execute becomes
  /// a no-op and SupportsAction returns false.
  /// </summary>
  protected void ShowControl(Control ctl) {
    if (ctl is IContextControl) {
      InnertCtxControl = ctl as IContextControl;
    }
    else {
      InnertCtxControl = null;
    }
    if (DockManager != null) {
      var parentDp = m_containerControl as DockPanel;
      // Panels are matched by Text, so two controls with the same Text share one panel. The
      // control is added only if the panel's container is empty; otherwise the panel is just
      // activated with whatever it already holds.
      foreach (DockPanel dp in DockManager.Panels) {
        if (dp.Text == ctl.Text) {
          if (dp.Visibility != DockVisibility.Visible) {
            dp.Visibility = DockVisibility.Visible;
          }
          if (dp.Controls.Count > 0) {
            ControlContainer cc = dp.Controls[0] as ControlContainer;
            if (cc != null && cc.Controls.Count == 0) {
              cc.Controls.Add(ctl);
              ctl.Dock = DockStyle.Fill;
              dp.Text = ctl.Text;
              dp.Tag = ctl;
            }
            DockManager.ActivePanel = dp;
            return;
          }
        }
      }
      DockPanel newDp = null;
      // Inside a parent dock panel, a child panel already tagged with this control is reused.
      // Otherwise a new panel is added, either under the parent or as a Fill panel that then
      // becomes the container for later calls.
      if (parentDp != null && parentDp.DockManager != null) {
        foreach (Control pnl in parentDp.Controls) {
          if (ctl.Equals(pnl.Tag)) {
            DockManager.ActivePanel = (DockPanel)pnl;
            return;
          }
        }
        newDp = parentDp.AddPanel();
      }
      else {
        newDp = DockManager.AddPanel(DockingStyle.Fill);
        m_containerControl = newDp;
      }
      newDp.Text = ctl.Text;
      newDp.ClosingPanel += NewPanel_ClosingPanel;
      newDp.Controls.Add(ctl);
      newDp.Tag = ctl;
      ctl.Dock = DockStyle.Fill;
      // Once the parent panel holds more than one child, it is switched to tabs on the right and
      // becomes the container, so further panels join the same tab group.
      if (m_containerControl != null && ((DockPanel)m_containerControl).ParentPanel != null && ((DockPanel)m_containerControl).ParentPanel.Controls.Count > 1) {
        ((DockPanel)m_containerControl).ParentPanel.Tabbed = true;
        ((DockPanel)m_containerControl).ParentPanel.TabsPosition = TabsPosition.Right;
        m_containerControl = ((DockPanel)m_containerControl).ParentPanel;
      }
      newDp.Show();
    }
    else {
      // With no DockManager and no container, nothing is shown.
      if (m_containerControl == null) {
        return; 
      }
      ctl.Dock = DockStyle.Fill;

      // Clearing first means only one control is shown at a time in plain mode.
      m_containerControl.Controls.Clear();
      m_containerControl.Controls.Add(ctl);
      m_containerControl.Text = ctl.Text;
    }
    ctl.BringToFront();
  }

  private void NewPanel_ClosingPanel(object sender, DockPanelCancelEventArgs e) {
    var dp = sender as DockPanel;
    // Removes a lone context control from the panel as the panel closes.
    if (dp.Controls.Count == 1 && dp.Controls[0] is IContextControl) {
      dp.Controls.Clear();
    }
  }

  public void Execute(ContextAction action) {
    if (m_innerCtxControl != null) {
      m_innerCtxControl.Execute(action);
    }
  }

  public bool SupportsAction(ContextAction action) {
    if (m_innerCtxControl != null) {
      return m_innerCtxControl.SupportsAction(action);
    }
    return false;
  }

  public event EventHandler FlagsChanged;
}
