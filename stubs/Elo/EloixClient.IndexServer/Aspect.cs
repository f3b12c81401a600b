// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): an aspect (a reusable
// group of fields a mask can associate) with its lines by key.
using System.Collections.Generic;

namespace EloixClient.IndexServer
{
    public class Aspect
    {
        public int id;
        public Dictionary<string, AspectLine> lines;
    }

    public class AspectLine
    {
        public string key;
        public string type;
    }

    public class AspectZ
    {
        public long bset;

        public AspectZ()
        {
        }

        internal AspectZ(long bset)
        {
            this.bset = bset;
        }
    }

    public class AspectC
    {
        public static readonly AspectZ mbAll = new AspectZ(-1L);
    }
}
