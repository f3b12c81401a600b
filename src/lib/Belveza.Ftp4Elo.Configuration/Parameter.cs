using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A query parameter of a data service. Value is a constant or a placeholder
    /// "{Object.Property}" that takes the value of that meta key. Parameters with a blank
    /// ParameterSetName are always sent; of the named sets, the first one whose Required
    /// parameters all have a value is sent with them.
    /// </summary>
    [Serializable]
    public class Parameter : CloningBase<Parameter>
    {
        public Parameter()
        {
        }

        public string Name { get; set; }

        public string ParameterSetName { get; set; }

        public string Value { get; set; }

        public bool Required { get; set; }
    }

    /// <summary>
    /// The parameters of a data service.
    /// </summary>
    [Serializable]
    public class ParameterCollection : BindingList<Parameter>
    {
        public ParameterCollection()
        {
        }
    }
}
