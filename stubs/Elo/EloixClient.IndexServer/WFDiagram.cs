// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): workflow diagrams (the
// stand-in's repository holds templates), their nodes, and the workflow search.
namespace EloixClient.IndexServer
{
    /// <summary>
    /// An entry of a workflow search result, as the program reads it (its name).
    /// </summary>
    public class FindWorkflowZ
    {
        public string name;
    }

    public class WFDiagram : FindWorkflowZ
    {
        public WFNode[] nodes;
    }

    public class WFNode
    {
        public int id;
        public string name;
        /// <summary>
        /// ELO's node type; 2 is a user node.
        /// </summary>
        public int type;
    }

    public class WFDiagramZ
    {
        public long bset;

        public WFDiagramZ()
        {
        }

        internal WFDiagramZ(long bset)
        {
            this.bset = bset;
        }
    }

    public class WFDiagramC
    {
        public static readonly WFDiagramZ mbAll = new WFDiagramZ(-1L);
    }

    public class WFTypeZ
    {
        public long bset;

        public WFTypeZ()
        {
        }

        internal WFTypeZ(long bset)
        {
            this.bset = bset;
        }
    }

    public class WFTypeC
    {
        public static readonly WFTypeZ TEMPLATE = new WFTypeZ(2L);
    }

    public class FindWorkflowInfo
    {
        public WFTypeZ type;
    }

    public class FindResult
    {
        public string searchId;
        public WFDiagram[] workflows;
    }
}
