using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One set of sample data of an import rule (e.g. a sample meta file, a CSV record or a
    /// preview row of a data poller): the values the expression editor and the simulation give
    /// the rule's meta keys.
    /// </summary>
    [Serializable]
    public class SimulationPropertyBag : CloningBase<SimulationPropertyBag>
    {
        private SimulationPropertyCollection m_properties = new SimulationPropertyCollection();

        public SimulationPropertyBag()
        {
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public SimulationPropertyCollection Properties
        {
            get { return m_properties; }
            set { m_properties = value ?? new SimulationPropertyCollection(); }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The simulation property bags of an import rule.
    /// </summary>
    [Serializable]
    public class SimulationPropertyBagCollection : BindingList<SimulationPropertyBag>
    {
        public SimulationPropertyBagCollection()
        {
        }
    }
}
