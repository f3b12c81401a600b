using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The ribbon button of an ELO action definition (*.action.json) that an import rule exports
    /// for its business solution: the band and button texts with their localization keys, the
    /// texts per culture, the icon and the workflow the button starts. Kept with the rule in its
    /// import-rules file.
    /// </summary>
    [Serializable]
    public class ActionDefinitionButton : CloningBase<ActionDefinitionButton>
    {
        private List<ActionDefinitionButtonLocalization> m_localizations = new List<ActionDefinitionButtonLocalization>();

        /// <summary>
        /// The file name of the action definition (e.g. "solution.action.json").
        /// </summary>
        public string ActionFileName { get; set; }

        /// <summary>
        /// The button id of the definition (ribbon.button.jc.buttonId).
        /// </summary>
        public string ButtonId { get; set; }

        /// <summary>
        /// The default (neutral culture) text of the ribbon band.
        /// </summary>
        public string BandName { get; set; }

        /// <summary>
        /// The default (neutral culture) text of the button.
        /// </summary>
        public string ButtonName { get; set; }

        /// <summary>
        /// The localization key of the band text in the solution's .properties files.
        /// </summary>
        public string BandKey { get; set; }

        /// <summary>
        /// The localization key of the button text in the solution's .properties files.
        /// </summary>
        public string ButtonKey { get; set; }

        /// <summary>
        /// The ELO workflow the button starts to create a business object.
        /// </summary>
        public string CreationWorkflowName { get; set; }

        /// <summary>
        /// The name of the SVG icon file the button shows.
        /// </summary>
        public string IconFileName { get; set; }

        /// <summary>
        /// The content of the SVG icon (written base64 into the rules file), or null.
        /// </summary>
        public byte[] SvgData { get; set; }

        /// <summary>
        /// The band and button texts per culture; never null.
        /// </summary>
        public List<ActionDefinitionButtonLocalization> Localizations
        {
            get { return m_localizations; }
            set { m_localizations = value ?? new List<ActionDefinitionButtonLocalization>(); }
        }

        public override string ToString()
        {
            return ButtonName ?? ButtonId ?? string.Empty;
        }
    }

    /// <summary>
    /// The band and button texts of an ActionDefinitionButton in one culture (e.g. "de", "en");
    /// an empty Culture is the neutral one.
    /// </summary>
    [Serializable]
    public class ActionDefinitionButtonLocalization : CloningBase<ActionDefinitionButtonLocalization>
    {
        public string Culture { get; set; }

        public string BandName { get; set; }

        public string ButtonName { get; set; }

        public override string ToString()
        {
            return Culture ?? string.Empty;
        }
    }

    /// <summary>
    /// The action definition buttons of an import rule.
    /// </summary>
    [Serializable]
    public class ActionDefinitionButtonCollection : BindingList<ActionDefinitionButton>
    {
        /// <summary>
        /// The button with that button id (case-insensitive), or null.
        /// </summary>
        public ActionDefinitionButton GetByButtonId(string buttonId)
        {
            if (string.IsNullOrWhiteSpace(buttonId))
                return null;

            return this.FirstOrDefault(i => i != null && string.Equals(i.ButtonId, buttonId.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
