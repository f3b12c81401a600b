using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A "Map-Data" row of an import rule: the service evaluates the Source expression and writes
    /// the result to the field named by Destination.
    /// </summary>
    [Serializable]
    public class MapDataMapping : CloningBase<MapDataMapping>
    {
        public MapDataMapping()
        {
        }

        public string Destination { get; set; }

        public string Source { get; set; }
    }

    /// <summary>
    /// The Map-Data rows of an import rule.
    /// </summary>
    [Serializable]
    public class MapDataMappingCollection : BindingList<MapDataMapping>
    {
        public MapDataMappingCollection()
        {
        }
    }
}
