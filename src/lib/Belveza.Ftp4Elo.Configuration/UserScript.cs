using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// What a user script is for. Event scripts define onEvent(eventName), which the XML import
    /// calls for each of its events; Expression scripts define JavaScript functions the rule's
    /// expressions can call (JavaScript is the same value, as the expression editor names it).
    /// </summary>
    public enum UserScriptType
    {
        Event = 0,
        Expression = 1,
        JavaScript = Expression
    }

    /// <summary>
    /// A JavaScript user script of an import rule.
    /// </summary>
    [Serializable]
    public class UserScript : CloningBase<UserScript>
    {
        public UserScript()
        {
            ScriptType = UserScriptType.Event;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ScriptCode { get; set; }

        public UserScriptType ScriptType { get; set; }

        /// <summary>
        /// ScriptType as its int value, for the grid's lookup column; not written to the file.
        /// </summary>
        [XmlIgnore]
        public int ScriptTypeInt
        {
            get { return (int)ScriptType; }
            set { ScriptType = (UserScriptType)value; }
        }
    }

    /// <summary>
    /// The user scripts of an import rule.
    /// </summary>
    [Serializable]
    public class UserScriptCollection : BindingList<UserScript>
    {
        public UserScriptCollection()
        {
        }
    }
}
