// Stand-in for the vendor's Paperless-ngx REST client (Belveza.ECM.PaperlessNGX.API.Model): one
// page of a list answer of the server ({"count", "next", "previous", "results"}). The stand-in
// server answers every list in one page.
using System.Collections.Generic;

namespace Belveza.ECM.PaperlessNGX.API.Model
{
    public class PagedResult<T>
    {
        public PagedResult(IList<T> results)
        {
            Results = results;
        }

        public IList<T> Results { get; }
    }
}
