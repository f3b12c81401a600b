namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    public partial class FormRibbon
    {
        /// <summary>
        /// Shows the chosen sample file in the simulation group: the edit item holds it, the label
        /// names it.
        /// </summary>
        protected void RefreshXMLSimulationFile(XMLSimulationFile file)
        {
            beSimulationXMLFile.EditValue = file;
            lblXMLSimFileInfo.Caption = file == null ? "No file loaded" : file.ToString();
        }
    }
}
