/*
 * Bit flags for product features, each one bit, plus bundles built by OR-ing them; test membership
 * with bitwise AND.
 */
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using System;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    [Flags]
    public enum FeatureList
    {
        None = 0x0000,

        Core = 0x0001,
        Monitoring = 0x0002,
        Scripting = 0x0004,
        Simulation = 0x0008,
        SupportTool = 0x0010,
        Backup = 0x0020,
        Tasks = 0x0040,
        BusinessLogic = 0x0080,
        SAPConnector = 0x0100,
        PrinterEmulation = 0x0200,

        SideBar = 0x0400,
        Security = 0x0800,
        Beta = 0x1000,

        /// <summary>
        /// Advanced ORs six flags, giving 0x0A0F; Professional below gives 0x0809.
        /// </summary>
        Advanced = Security | PrinterEmulation | Simulation | Scripting | Monitoring | Core,
        Professional = Security | Simulation | Core,
        /// <summary>
        /// All sets every single flag except Beta, giving 0x0FFF; AllWithBeta adds 0x1000, giving
        /// 0x1FFF.
        /// </summary>
        All = Core | Monitoring | Scripting | Simulation | SupportTool | Backup | Tasks | BusinessLogic | SAPConnector | PrinterEmulation | SideBar | Security,
        AllWithBeta = All | Beta,
    }
}
