// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Mask): the input mask of a
// text editor, kept as named options.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// Options by name; "mask" holds the mask expression, which a numeric editor takes as the .NET
    /// number format of its display (e.g. "N00").
    /// </summary>
    public class MaskSettings
    {
        private readonly Dictionary<string, object> m_options = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Action m_changed;

        internal MaskSettings(Action changed)
        {
            m_changed = changed;
        }

        public void Set(string name, object value)
        {
            m_options[name] = value;
            m_changed();
        }

        internal string MaskExpression => m_options.TryGetValue("mask", out object value) ? value as string : null;
    }
}
