// Stand-in for the vendor's CMIS client (Belveza.ECM.CMIS): the CMIS protocol bindings. The
// stand-in reads the same server file whatever the binding.
namespace Belveza.ECM.CMIS
{
    public enum CmisBinding
    {
        AtomPub,
        Browser,
        WebServices
    }
}
