using System;
using System.Drawing;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// eine Controldefinition für die Anzeige von Daten für einen DataTyp
    /// </summary>
    [Serializable]
    public class EditControlDescriptor : CloningBase<EditControlDescriptor>
    {
        private Type m_controlType = null;
        private string m_caption = null;
        private System.Drawing.Image m_navIcon = null;
        private System.Drawing.Image m_smallImage = null;
        private Type m_dataType = null;
        /// <summary>
        /// Descriptors count as a subtype by default; none of the constructors change this.
        /// </summary>
        private bool m_isSubType = true;
        private string m_chapter = null;

        /// <summary>
        /// initialisiert die <c>EditControlDescriptor</c> Instanz.
        /// </summary>
        public EditControlDescriptor()
            : base()
        {
        }

        /// <summary>
        /// initialisiert die <c>EditControlDescriptor</c> Instanz.
        /// </summary>
        public EditControlDescriptor(
            Type controlType,
            Type dataType)
            : this(controlType, dataType, null, null, null)
        {
        }

        /// <summary>
        /// initialisiert die <c>EditControlDescriptor</c> Instanz.
        /// </summary>
        /// <param name="caption">der Anzeigename der Navigationskomponente</param>
        /// <param name="navIcon">das Icon für die Navigation</param>
        public EditControlDescriptor(
            Type controlType,
            Type dataType,
            string caption,
            Image navIcon,
            Image smallImage)
            : this(controlType, dataType, caption, navIcon, smallImage, null)
        {
        }

        /// <summary>
        /// initialisiert die <c>EditControlDescriptor</c> Instanz.
        /// </summary>
        /// <param name="caption">der Anzeigename der Navigationskomponente</param>
        /// <param name="navIcon">das Icon für die Navigation</param>
        /// <param name="chapter">ein Navigationsabschnitt in dem die Aktion Platz findet</param>
        public EditControlDescriptor(
            Type controlType,
            Type dataType,
            string caption,
            Image navIcon,
            Image smallImage,
            string chapter)
        {
            // No argument is checked; control and data types may be null, as the parameterless
            // constructor leaves them.
            m_controlType = controlType;
            m_caption = caption;
            m_navIcon = navIcon;
            m_smallImage = smallImage;
            m_dataType = dataType;
            m_chapter = chapter;
            // A null or empty chapter is stored as "Main", so a descriptor built through a
            // constructor never has an empty chapter. The Chapter setter does not apply this rule
            // and accepts null.
            if (string.IsNullOrEmpty(chapter))
            {
                m_chapter = "Main";
            }
        }

        /// <summary>
        /// Gets/Sets <see cref="Caption"/>
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        /// <summary>
        /// Gets/Sets <see cref="Chapter"/>
        /// </summary>
        public string Chapter
        {
            get { return m_chapter; }
            set { m_chapter = value; }
        }

        /// <summary>
        /// Gets/Sets <see cref="ControlType"/>
        /// </summary>
        public Type ControlType
        {
            get { return m_controlType; }
            set { m_controlType = value; }
        }

        /// <summary>
        /// Gets/Sets <see cref="DataType"/>
        /// </summary>
        public Type DataType
        {
            get { return m_dataType; }
            set { m_dataType = value; }
        }

        /// <summary>
        /// Gets/Sets <see cref="LargeImage"/>
        /// </summary>
        public Image LargeImage
        {
            // LargeImage is backed by the navigation icon passed to the constructors.
            get { return m_navIcon; }
            set { m_navIcon = value; }
        }

        /// <summary>
        /// Gets/Sets <see cref="SmallImage"/>
        /// </summary>
        public Image SmallImage
        {
            get { return m_smallImage; }
            set { m_smallImage = value; }
        }

        /// <summary>
        /// Gets/Sets <see cref="IsSubType"/>
        /// </summary>
        public bool IsSubType
        {
            get { return m_isSubType; }
            set { m_isSubType = value; }
        }
    }
}
