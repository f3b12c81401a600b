// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): a document mask as
// checked out from the server, with its aspect associations (alias to aspect).
using System.Collections.Generic;

namespace EloixClient.IndexServer
{
    public class DocMask
    {
        public string name;
        public Dictionary<string, AspectAssociation> aspectAssocs;
    }

    public class AspectAssociation
    {
        public int aspectId;
    }

    public class DocMaskZ
    {
        public long bset;

        public DocMaskZ()
        {
        }

        internal DocMaskZ(long bset)
        {
            this.bset = bset;
        }
    }

    public class DocMaskC
    {
        public static readonly DocMaskZ mbAll = new DocMaskZ(-1L);
    }
}
