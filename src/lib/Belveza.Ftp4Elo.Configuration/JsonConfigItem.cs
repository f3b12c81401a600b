using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A record of a list in a JSON config file. Fields of the file that the record has no
    /// property for (written by the service or a newer version) are kept and written back, and
    /// they survive the clone that the data dialog edits.
    /// </summary>
    [Serializable]
    public abstract class JsonConfigItem<T> : CloningBase<T> where T : JsonConfigItem<T>
    {
        [NonSerialized]
        private IDictionary<string, JToken> m_extensionData;

        /// <summary>
        /// The unknown fields as JSON text while the record is binary serialized (clone, MD5).
        /// </summary>
        private string m_extensionJson;

        protected JsonConfigItem()
        {
        }

        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData
        {
            get
            {
                if (m_extensionData == null)
                    m_extensionData = new Dictionary<string, JToken>();
                return m_extensionData;
            }
            set
            {
                m_extensionData = value;
            }
        }

        [OnSerializing]
        private void OnSerializingItem(StreamingContext context)
        {
            m_extensionJson = m_extensionData != null && m_extensionData.Count > 0
                ? JsonConvert.SerializeObject(m_extensionData)
                : null;
        }

        [OnDeserialized]
        private void OnDeserializedItem(StreamingContext context)
        {
            // After a JSON read the fields are already filled and the text is null; after a
            // binary read (a clone) only the text is there.
            if (m_extensionData == null && m_extensionJson != null)
                m_extensionData = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(m_extensionJson);
        }
    }
}
