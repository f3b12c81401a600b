using System;

namespace Belveza.Forms.Attributes
{
    /// <summary>
    /// Offers an action on the objects of a data type: the data dialog and the list ribbon show a
    /// button per attribute, and a click creates the ActionType (an IDataAction) and executes it on
    /// the object. Several may be put on a type; derived types inherit them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DataActionAttribute : Attribute
    {
        private readonly Type m_actionType;

        public DataActionAttribute(Type actionType)
        {
            m_actionType = actionType;
        }

        public Type ActionType
        {
            get { return m_actionType; }
        }

        /// <summary>
        /// The button text; without it the button shows the action type's name.
        /// </summary>
        public string Caption { get; set; }

        public string Tooltip { get; set; }

        /// <summary>
        /// The name of the button's image in the program's icon set.
        /// </summary>
        public string ImageName { get; set; }
    }
}
