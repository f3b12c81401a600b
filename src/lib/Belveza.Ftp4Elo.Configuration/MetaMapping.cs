using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One keywording assignment: the mask field Destination gets the value of the expression
    /// Source (e.g. "Left({Subject},128)") when the expression Condition is empty or true.
    /// </summary>
    [Serializable]
    public class MetaMapping : CloningBase<MetaMapping>
    {
        public MetaMapping()
        {
        }

        /// <summary>
        /// The key of the mask field (e.g. "ELOOUTL1").
        /// </summary>
        public string Destination { get; set; }

        public string Source { get; set; }

        public string Condition { get; set; }

        /// <summary>
        /// The label of the mask field, for exports that show it.
        /// </summary>
        public string Caption { get; set; }

        public override string ToString()
        {
            return Destination + " = " + Source;
        }
    }
}
