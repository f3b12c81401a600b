// Stand-in for the vendor's ELO index server wrapper (Belveza.Runtime.Wrappers.ELOIndexServerBS,
// stubs/Elo): a document mask with its field lines as the wrapper reads them.
using System.Collections.Generic;

namespace Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects
{
    public class ELODocMask
    {
        private readonly List<ELODocMaskLine> m_lines;

        internal ELODocMask(int number, string name, List<ELODocMaskLine> lines)
        {
            Number = number;
            Name = name;
            m_lines = lines;
        }

        /// <summary>
        /// The mask's number in the repository.
        /// </summary>
        public int Number { get; }
        public string Name { get; }
        /// <summary>
        /// The field lines in mask order.
        /// </summary>
        public IEnumerable<ELODocMaskLine> Lines
        {
            get { return m_lines; }
        }
    }

    public class ELODocMaskLine
    {
        internal ELODocMaskLine(int index, string caption, string name, LineType type)
        {
            Index = index;
            Caption = caption;
            Name = name;
            Type = type;
        }

        /// <summary>
        /// The line's position in the mask, from 0.
        /// </summary>
        public int Index { get; }
        /// <summary>
        /// The label ELO shows.
        /// </summary>
        public string Caption { get; }
        /// <summary>
        /// The field's group name, which import rules map to.
        /// </summary>
        public string Name { get; }
        public LineType Type { get; }
    }

    /// <summary>
    /// The kind of a mask line. ltSearchfield marks the fixed fields (file name, main scale) every
    /// mask has beside its lines.
    /// </summary>
    public enum LineType
    {
        ltText,
        ltDate,
        ltInteger,
        ltDecimal,
        ltList,
        ltSearchfield
    }
}
