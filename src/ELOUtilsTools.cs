/*
 * Extension methods that fill a DevExpress combo box with the field names of an ELO mask, read
 * from the wrapper's mask cache.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using System.Collections.Generic;

namespace Belveza.Ftp4Elo.Configuration.UI {
  public static class ELOUtilsTools {

    /// <summary>
    /// Items are always cleared first. An empty maskId or a mask missing from the cache leaves the
    /// list empty. Otherwise the mask's line names plus ELO_FNAME and MAINSCALE are added and
    /// sorted. Tag records maskId even when nothing was found.
    /// </summary>
    public static void FillELOMaskComboBoxFieldNames(this RepositoryItemComboBox cb, ELOIXWrapper ixWrapper, string maskId) {
      cb.BeginUpdate();
      cb.Items.Clear();
      if (!string.IsNullOrEmpty(maskId)) {
        ELODocMask mask = ixWrapper.MaskCache[maskId];
        if (mask != null) {
          List<string> items = new List<string>();
          foreach (ELODocMaskLine line in mask.Lines) {
            items.Add(line.Name);
          }
          items.Add("ELO_FNAME");
          items.Add("MAINSCALE");
          items.Sort();
          foreach (string item in items) {
            cb.Items.Add(item);
          }
        }
      }
      cb.Tag = maskId;
      cb.EndUpdate();
    }

    /// <summary>
    /// Delegates to the repository-item overload through the editor's Properties.
    /// </summary>
    public static void FillELOMaskComboBoxFieldNames(this ComboBoxEdit cbe, ELOIXWrapper ixWrapper, string maskId) {
      cbe.Properties.FillELOMaskComboBoxFieldNames(ixWrapper, maskId);
    }

  }
}
