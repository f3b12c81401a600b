// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): lock modes of a checkout.
// The stand-in reads without locking, which is what LockC.NO asks for.
namespace EloixClient.IndexServer
{
    public class LockZ
    {
        public long bset;

        public LockZ()
        {
        }

        internal LockZ(long bset)
        {
            this.bset = bset;
        }
    }

    public class LockC
    {
        public static readonly LockZ NO = new LockZ(0L);
    }
}
