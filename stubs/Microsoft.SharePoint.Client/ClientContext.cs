// Stand-in for the SharePoint client object model (CSOM, NuGet Microsoft.SharePointOnline.CSOM):
// ClientContext, Web, ListCollection, List, FieldCollection and Field as the program uses them.
// It works on the JSON data file of the stand-in Graph service (stubs/SharePointGraphService):
// the site is the entry whose webUrl is the context URL, the lists and fields are its "lists"
// and their "columns". Load marks objects, ExecuteQuery applies pending changes, writes them to
// the file and fills every loaded object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.SharePoint.Client
{
    public abstract class ClientObject
    {
        protected ClientObject(ClientContext context)
        {
            Context = context;
            context?.Track(this);
        }

        public ClientContext Context { get; }

        internal bool Requested { get; set; }

        /// <summary>Fills the object from the site's data; called by ExecuteQuery.</summary>
        internal abstract void Refresh(JObject site);
    }

    public class ClientContext : IDisposable
    {
        private readonly List<ClientObject> m_objects = new List<ClientObject>();
        private readonly List<Action<JObject>> m_pending = new List<Action<JObject>>();

        public ClientContext(string webFullUrl)
        {
            if (string.IsNullOrWhiteSpace(webFullUrl))
                throw new ArgumentNullException(nameof(webFullUrl));
            Url = webFullUrl;
            Web = new Web(this);
        }

        /// <summary>
        /// The data file of the stand-in (environment variable SHAREPOINT_STANDIN_DATA); the same
        /// file the stand-in Graph service serves.
        /// </summary>
        public static string StandInDataFile { get; set; } = Environment.GetEnvironmentVariable("SHAREPOINT_STANDIN_DATA");

        public string Url { get; }
        public Web Web { get; }

        /// <summary>
        /// The application login: UserName = client id, Password = client secret (or the
        /// certificate thumbprint), Domain = tenant id; checked against the data file's
        /// "applications" on every ExecuteQuery.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        /// Unlike CSOM's Load, this takes no retrieval expressions: the whole object is marked, and
        /// it is refreshed on every later ExecuteQuery.
        /// </summary>
        public void Load<T>(T clientObject) where T : ClientObject
        {
            if (clientObject == null)
                throw new ArgumentNullException(nameof(clientObject));
            clientObject.Requested = true;
        }

        /// <summary>
        /// Unlike CSOM, which sends the queued requests to the site over HTTP, this stub reads the
        /// JSON data file, checks Credentials against it, applies the queued changes, rewrites the
        /// file and refreshes the loaded objects; a missing file or an unmatched site gives a
        /// WebException instead of a network error.
        /// </summary>
        public void ExecuteQuery()
        {
            string dataFile = StandInDataFile;
            if (string.IsNullOrWhiteSpace(dataFile) || !File.Exists(dataFile))
                throw new WebException("The remote name could not be resolved: the SharePoint stand-in data file is not set or missing (" + dataFile + ").", WebExceptionStatus.NameResolutionFailure);

            JObject data = JObject.Parse(File.ReadAllText(dataFile));
            CheckCredentials(data);

            JObject site = ((JArray)data["sites"] ?? new JArray()).OfType<JObject>().FirstOrDefault(item => SameUrl((string)item["webUrl"], Url));
            if (site == null)
                throw new WebException("The remote server returned an error: (404) Not Found.", null, WebExceptionStatus.ProtocolError, null);

            List<Action<JObject>> pending = m_pending.ToList();
            m_pending.Clear();
            if (pending.Count > 0)
            {
                foreach (Action<JObject> change in pending)
                    change(site);
                string temp = dataFile + ".tmp";
                File.WriteAllText(temp, data.ToString(Formatting.Indented));
                File.Delete(dataFile);
                File.Move(temp, dataFile);
            }

            foreach (ClientObject item in m_objects.ToList())
            {
                if (item.Requested)
                    item.Refresh(site);
            }
        }

        public void Dispose()
        {
            m_objects.Clear();
            m_pending.Clear();
        }

        internal void Track(ClientObject item)
        {
            m_objects.Add(item);
        }

        internal void AddPending(Action<JObject> change)
        {
            m_pending.Add(change);
        }

        private void CheckCredentials(JObject data)
        {
            NetworkCredential credential = Credentials?.GetCredential(new Uri(Url), "Bearer");
            JObject application = credential == null ? null : ((JArray)data["applications"] ?? new JArray()).OfType<JObject>().FirstOrDefault(app =>
                string.Equals((string)app["clientId"], credential.UserName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals((string)app["tenantId"], credential.Domain, StringComparison.OrdinalIgnoreCase));
            bool valid = application != null && !string.IsNullOrEmpty(credential.Password) &&
                (string.Equals((string)application["clientSecret"], credential.Password, StringComparison.Ordinal) ||
                 string.Equals((string)application["certificateThumbprint"], credential.Password, StringComparison.OrdinalIgnoreCase));
            if (!valid)
                throw new WebException("The remote server returned an error: (401) Unauthorized.", null, WebExceptionStatus.ProtocolError, null);
        }

        private static bool SameUrl(string a, string b)
        {
            if (!Uri.TryCreate(a, UriKind.Absolute, out Uri left) || !Uri.TryCreate(b, UriKind.Absolute, out Uri right))
                return false;
            return string.Equals(left.Host, right.Host, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(left.AbsolutePath.TrimEnd('/'), right.AbsolutePath.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The error of a failed server-side operation (e.g. a list that does not exist).</summary>
    public class ServerException : Exception
    {
        public ServerException(string message)
            : base(message)
        {
        }
    }

    public class Web : ClientObject
    {
        internal Web(ClientContext context)
            : base(context)
        {
            Lists = new ListCollection(context);
        }

        public ListCollection Lists { get; }

        internal override void Refresh(JObject site)
        {
        }
    }

    public class ListCollection : ClientObject, IEnumerable<List>
    {
        private List<List> m_items = new List<List>();

        internal ListCollection(ClientContext context)
            : base(context)
        {
        }

        public List GetById(Guid id)
        {
            return new List(Context, item => Guid.TryParse((string)item["id"], out Guid itemId) && itemId == id, "List with id '" + id + "'");
        }

        public List GetByTitle(string title)
        {
            return new List(Context, item => string.Equals((string)item["displayName"], title, StringComparison.OrdinalIgnoreCase), "List '" + title + "'");
        }

        internal override void Refresh(JObject site)
        {
            m_items = ((JArray)site["lists"] ?? new JArray()).OfType<JObject>().Select(item =>
            {
                List list = new List(Context, other => ReferenceEquals(other, item) || (string)other["id"] == (string)item["id"], null);
                list.Fill(item);
                return list;
            }).ToList();
        }

        /// <summary>
        /// Enumerating before the collection is loaded yields nothing here, whereas CSOM throws
        /// CollectionNotInitializedException.
        /// </summary>
        public IEnumerator<List> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class List : ClientObject
    {
        private readonly Func<JObject, bool> m_match;
        private readonly string m_description;

        internal List(ClientContext context, Func<JObject, bool> match, string description)
            : base(context)
        {
            m_match = match;
            m_description = description;
            Fields = new FieldCollection(context, this);
        }

        /// <summary>
        /// Read before Load and ExecuteQuery, these give default values here, whereas CSOM throws
        /// PropertyOrFieldNotInitializedException.
        /// </summary>
        public Guid Id { get; private set; }
        public string Title { get; private set; }
        public bool Hidden { get; private set; }
        public FieldCollection Fields { get; }

        internal JObject Find(JObject site)
        {
            JObject item = ((JArray)site["lists"] ?? new JArray()).OfType<JObject>().FirstOrDefault(m_match);
            if (item == null)
                throw new ServerException((m_description ?? "List") + " does not exist at site with URL '" + Context.Url + "'.");
            return item;
        }

        internal void Fill(JObject item)
        {
            Id = Guid.TryParse((string)item["id"], out Guid id) ? id : Guid.Empty;
            Title = (string)item["displayName"] ?? (string)item["name"];
            Hidden = (bool?)item["list"]?["hidden"] ?? false;
        }

        internal override void Refresh(JObject site)
        {
            Fill(Find(site));
        }
    }

    [Flags]
    public enum AddFieldOptions
    {
        DefaultValue = 0,
        AddToDefaultContentType = 1,
        AddToNoContentType = 2,
        AddToAllContentTypes = 4,
        AddFieldInternalNameHint = 8,
        AddFieldToDefaultView = 16,
        AddFieldCheckDisplayName = 32
    }

    public class FieldCollection : ClientObject, IEnumerable<Field>
    {
        private readonly List m_list;
        private List<Field> m_items = new List<Field>();

        internal FieldCollection(ClientContext context, List list)
            : base(context)
        {
            m_list = list;
        }

        /// <summary>
        /// Queues a field from its CAML schema (&lt;Field Type=".." Name=".." DisplayName=".." .../&gt;);
        /// it is created in the list's "columns" on the next ExecuteQuery.
        /// </summary>
        public Field AddFieldAsXml(string schemaXml, bool addToDefaultView, AddFieldOptions options)
        {
            // addToDefaultView and options are ignored in this stub, whereas CSOM adds the field
            // to the default view when asked and applies the AddFieldOptions.
            System.Xml.Linq.XElement schema = System.Xml.Linq.XElement.Parse(schemaXml);
            string name = (string)schema.Attribute("Name") ?? (string)schema.Attribute("StaticName");
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("The field schema has no Name.", nameof(schemaXml));
            Guid id = Guid.TryParse((string)schema.Attribute("ID"), out Guid given) ? given : Guid.NewGuid();
            Field field = new Field(Context, id);

            Context.AddPending(site =>
            {
                JObject list = m_list.Find(site);
                JArray columns = (JArray)list["columns"];
                if (columns == null)
                    list["columns"] = columns = new JArray();
                if (columns.Any(column => string.Equals((string)column["name"], name, StringComparison.OrdinalIgnoreCase)))
                    throw new ServerException("A duplicate field name \"" + name + "\" was found.");

                JObject column = new JObject
                {
                    ["id"] = id.ToString(),
                    ["name"] = name,
                    ["displayName"] = (string)schema.Attribute("DisplayName") ?? name,
                    ["hidden"] = string.Equals((string)schema.Attribute("Hidden"), "TRUE", StringComparison.OrdinalIgnoreCase),
                    ["readOnly"] = string.Equals((string)schema.Attribute("ReadOnly"), "TRUE", StringComparison.OrdinalIgnoreCase)
                };
                bool multiple = string.Equals((string)schema.Attribute("Mult"), "TRUE", StringComparison.OrdinalIgnoreCase);
                switch ((string)schema.Attribute("Type"))
                {
                    case "Note":
                        column["text"] = new JObject { ["allowMultipleLines"] = true };
                        break;
                    case "Number":
                        column["number"] = new JObject();
                        break;
                    case "DateTime":
                        column["dateTime"] = new JObject { ["format"] = string.Equals((string)schema.Attribute("Format"), "DateOnly", StringComparison.OrdinalIgnoreCase) ? "dateOnly" : "dateTime" };
                        break;
                    case "User":
                    case "UserMulti":
                        column["personOrGroup"] = new JObject { ["allowMultipleSelection"] = multiple || (string)schema.Attribute("Type") == "UserMulti" };
                        break;
                    case "Boolean":
                        column["boolean"] = new JObject();
                        break;
                    case "TaxonomyFieldType":
                    case "TaxonomyFieldTypeMulti":
                        column["term"] = new JObject { ["allowMultipleValues"] = multiple || (string)schema.Attribute("Type") == "TaxonomyFieldTypeMulti" };
                        break;
                    // Types not handled above, such as Choice, Lookup, Currency or Calculated, are
                    // stored here as single-line text, so the field reads back as Text, unlike
                    // SharePoint, which keeps the declared type.
                    default:
                        column["text"] = new JObject { ["allowMultipleLines"] = false };
                        break;
                }
                columns.Add(column);
            });
            return field;
        }

        internal override void Refresh(JObject site)
        {
            JObject list = m_list.Find(site);
            m_items = ((JArray)list["columns"] ?? new JArray()).OfType<JObject>().Select(item =>
            {
                Field field = new Field(Context, Guid.TryParse((string)item["id"], out Guid id) ? id : Guid.Empty);
                field.Fill(item);
                return field;
            }).ToList();
        }

        public IEnumerator<Field> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Field : ClientObject
    {
        /// <summary>
        /// The field gets no context here, so Context is null and the field is never tracked:
        /// Load(field) followed by ExecuteQuery leaves its properties unset, including those of a
        /// field from AddFieldAsXml. In CSOM the field belongs to the context, and loading it fills
        /// them.
        /// </summary>
        internal Field(ClientContext context, Guid id)
            : base(null)
        {
            Id = id;
        }

        public Guid Id { get; private set; }
        public string InternalName { get; private set; }
        public string Title { get; private set; }
        public bool Hidden { get; private set; }
        public bool ReadOnlyField { get; private set; }
        public string TypeAsString { get; private set; }

        internal void Fill(JObject column)
        {
            InternalName = (string)column["name"];
            Title = (string)column["displayName"] ?? InternalName;
            Hidden = (bool?)column["hidden"] ?? false;
            ReadOnlyField = (bool?)column["readOnly"] ?? false;
            TypeAsString = TypeOf(column);
        }

        internal override void Refresh(JObject site)
        {
        }

        /// <summary>The CSOM type name of a Graph column, from the facet it carries.</summary>
        private static string TypeOf(JObject column)
        {
            if (column["text"] != null)
                return (bool?)column["text"]["allowMultipleLines"] == true ? "Note" : "Text";
            if (column["number"] != null)
                return "Number";
            if (column["dateTime"] != null)
                return "DateTime";
            if (column["personOrGroup"] != null)
                return (bool?)column["personOrGroup"]["allowMultipleSelection"] == true ? "UserMulti" : "User";
            if (column["boolean"] != null)
                return "Boolean";
            if (column["choice"] != null)
                return "Choice";
            if (column["lookup"] != null)
                return "Lookup";
            if (column["currency"] != null)
                return "Currency";
            if (column["calculated"] != null)
                return "Calculated";
            if (column["term"] != null)
                return (bool?)column["term"]["allowMultipleValues"] == true ? "TaxonomyFieldTypeMulti" : "TaxonomyFieldType";
            return "Text";
        }
    }
}
