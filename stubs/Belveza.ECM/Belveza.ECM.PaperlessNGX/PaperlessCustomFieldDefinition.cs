// Stand-in for the vendor's Paperless-ngx REST client (Belveza.ECM.PaperlessNGX): a custom field
// definition as the server's api/custom_fields/ returns it.
using Newtonsoft.Json;

namespace Belveza.ECM.PaperlessNGX
{
    public class PaperlessCustomFieldDefinition
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The server's data type name: string, url, date, boolean, integer, float, monetary,
        /// documentlink or select.
        /// </summary>
        [JsonProperty("data_type")]
        public string DataType { get; set; }
    }
}
