// Stand-in for the HTTP side of the Ftp4Elo import service and of the SAP IndexConnector web
// application, which cannot be had here. One HttpListener on a loopback port answers:
//   GET  /remotecontrol/runjob?jobname=<job>    200 for a known job, 404 for an unknown one
//   GET  /remotecontrol/resetjob?jobname=<job>  the same
//   GET  /start                                 the service's start page
//   POST <any path>/upload?sap_index=<alias>    the connector settings, stored as
//                                               rep-<alias>.xml in the upload folder
//   GET  <any path>/idx/call?sap_type=json&<name>=<value>...
//                                               the first record of idx-records.json (a JSON
//                                               array of objects) in that folder whose fields
//                                               have the given values; 404 when none has
//   POST <any path>/bapi?sap_index=<alias>&name=<function>
//                                               the first record of bapi-<function>.json in that
//                                               folder whose fields have the values of the posted
//                                               XML's elements; 404 for an unknown function or
//                                               when none has
// Anything else is 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Ftp4EloHttpService
{
    public sealed class StandInHttpService : IDisposable
    {
        private readonly HashSet<string> m_knownJobs;
        private readonly string m_uploadFolder;
        private readonly object m_syncObject = new object();
        private readonly List<string> m_requests = new List<string>();
        private HttpListener m_listener;
        private Thread m_thread;
        private int m_port;

        /// <param name="port">The loopback port; 0 picks a free one when started.</param>
        /// <param name="knownJobs">The import jobs (import directory aliases) the service knows.</param>
        /// <param name="uploadFolder">Where uploaded connector settings are stored; created when missing.</param>
        public StandInHttpService(int port, IEnumerable<string> knownJobs, string uploadFolder)
        {
            m_port = port;
            m_knownJobs = new HashSet<string>(knownJobs ?? Enumerable.Empty<string>(), StringComparer.Ordinal);
            m_uploadFolder = Path.GetFullPath(uploadFolder ?? Path.Combine(Path.GetTempPath(), "Ftp4EloHttpService"));
        }

        public int Port
        {
            get { return m_port; }
        }

        /// <summary>
        /// "http://localhost:&lt;port&gt;/".
        /// </summary>
        public string BaseUrl
        {
            get { return "http://localhost:" + m_port + "/"; }
        }

        public string UploadFolder
        {
            get { return m_uploadFolder; }
        }

        /// <summary>
        /// The requests answered so far, as "METHOD path?query STATUS" lines.
        /// </summary>
        public string[] Requests
        {
            get
            {
                lock (m_syncObject)
                {
                    return m_requests.ToArray();
                }
            }
        }

        /// <summary>
        /// Listens on localhost and 127.0.0.1 at the port and answers on a background thread.
        /// Returns this service, so that it can be created and started in one expression.
        /// </summary>
        public StandInHttpService Start()
        {
            if (m_listener != null)
                throw new InvalidOperationException("The service is already started.");

            if (m_port == 0)
                m_port = FreePort();
            Directory.CreateDirectory(m_uploadFolder);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + m_port + "/");
            listener.Prefixes.Add("http://127.0.0.1:" + m_port + "/");
            listener.Start();
            m_listener = listener;

            m_thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "Ftp4EloHttpService" };
            m_thread.Start();
            return this;
        }

        public void Stop()
        {
            HttpListener listener = m_listener;
            m_listener = null;
            if (listener == null)
                return;

            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            m_thread?.Join(2000);
            m_thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    try
                    {
                        Reply(context, HttpStatusCode.InternalServerError, "text/plain", ex.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;

            if (path.Equals("/remotecontrol/runjob", StringComparison.OrdinalIgnoreCase)
                || path.Equals("/remotecontrol/resetjob", StringComparison.OrdinalIgnoreCase))
            {
                string job = request.QueryString["jobname"];
                if (string.IsNullOrEmpty(job))
                    Reply(context, HttpStatusCode.BadRequest, "text/plain", "Parameter jobname is missing");
                else if (m_knownJobs.Contains(job))
                    Reply(context, HttpStatusCode.OK, "text/plain", (path.EndsWith("runjob", StringComparison.OrdinalIgnoreCase) ? "Job started: " : "Job reset: ") + job);
                else
                    Reply(context, HttpStatusCode.NotFound, "text/plain", "Unknown job: " + job);
            }
            else if (path.Equals("/start", StringComparison.OrdinalIgnoreCase) || path.Equals("/start/", StringComparison.OrdinalIgnoreCase))
            {
                string jobs = string.Join("", m_knownJobs.OrderBy(i => i, StringComparer.Ordinal).Select(i => "<li>" + WebUtility.HtmlEncode(i) + "</li>"));
                Reply(context, HttpStatusCode.OK, "text/html; charset=utf-8",
                    "<html><head><title>Ftp4Elo</title></head><body><h1>Ftp4Elo import service (stand-in)</h1><p>Jobs:</p><ul>" + jobs + "</ul></body></html>");
            }
            else if (path.EndsWith("/upload", StringComparison.OrdinalIgnoreCase))
            {
                Upload(context);
            }
            else if (path.EndsWith("/idx/call", StringComparison.OrdinalIgnoreCase))
            {
                var query = context.Request.QueryString;
                Call(context, "idx-records.json", query.AllKeys.Where(i => i != null && !string.Equals(i, "sap_type", StringComparison.OrdinalIgnoreCase))
                    .Select(i => new KeyValuePair<string, string>(i, query[i])));
            }
            else if (path.EndsWith("/bapi", StringComparison.OrdinalIgnoreCase))
            {
                Bapi(context);
            }
            else
            {
                Reply(context, HttpStatusCode.NotFound, "text/plain", "Not found: " + path);
            }
        }

        /// <summary>
        /// Stores the posted connector settings as rep-&lt;alias&gt;.xml, replacing an earlier
        /// upload of the same alias. The alias must be a plain file name part.
        /// </summary>
        private void Upload(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            if (!string.Equals(request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(request.HttpMethod, "PUT", StringComparison.OrdinalIgnoreCase))
            {
                Reply(context, HttpStatusCode.MethodNotAllowed, "text/plain", "Upload needs POST");
                return;
            }

            string alias = request.QueryString["sap_index"];
            if (string.IsNullOrEmpty(alias) || alias.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || alias.Contains("..") || alias.Contains("\\"))
            {
                Reply(context, HttpStatusCode.BadRequest, "text/plain", "Parameter sap_index is missing or invalid");
                return;
            }

            byte[] body;
            using (MemoryStream buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            if (body.Length == 0)
            {
                Reply(context, HttpStatusCode.BadRequest, "text/plain", "The upload is empty");
                return;
            }

            Directory.CreateDirectory(m_uploadFolder);
            File.WriteAllBytes(Path.Combine(m_uploadFolder, "rep-" + alias + ".xml"), body);
            Reply(context, HttpStatusCode.OK, "text/plain", "Settings of " + alias + " stored");
        }

        /// <summary>
        /// Answers a BAPI call with the first record of bapi-&lt;name&gt;.json whose fields hold
        /// the values of the posted XML's elements (the function's parameters).
        /// </summary>
        private void Bapi(HttpListenerContext context)
        {
            string name = context.Request.QueryString["name"] ?? string.Empty;
            if (name.IndexOfAny(new[] { '/', '\\' }) >= 0 || !File.Exists(Path.Combine(m_uploadFolder, "bapi-" + name + ".json")))
            {
                Reply(context, HttpStatusCode.NotFound, "text/plain", "Function module " + name + " not found");
                return;
            }
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            XElement request = body.Trim().Length == 0 ? new XElement("request") : XElement.Parse(body);
            Call(context, "bapi-" + name + ".json", request.Elements().Select(i => new KeyValuePair<string, string>(i.Name.LocalName, i.Value)));
        }

        /// <summary>
        /// Answers with the first record of the file whose fields (by name, ignoring case) hold
        /// the values of all parameters: for the IndexConnector's lookup, the query parameters
        /// of idx-records.json but sap_type.
        /// </summary>
        private void Call(HttpListenerContext context, string fileName, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            string file = Path.Combine(m_uploadFolder, fileName);
            if (!File.Exists(file))
            {
                Reply(context, HttpStatusCode.NotFound, "text/plain", "No records: " + file);
                return;
            }

            XElement records;
            using (XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(File.ReadAllBytes(file), XmlDictionaryReaderQuotas.Max))
            {
                records = XElement.Load(reader);
            }

            XElement found = records.Elements().FirstOrDefault(record => parameters.All(parameter =>
                record.Elements().Any(field => string.Equals(FieldName(field), parameter.Key, StringComparison.OrdinalIgnoreCase) && field.Value == parameter.Value)));
            if (found == null)
            {
                Reply(context, HttpStatusCode.NotFound, "text/plain", "No record matches " + context.Request.Url.Query);
                return;
            }

            found.Name = "root";
            using (MemoryStream buffer = new MemoryStream())
            {
                using (XmlDictionaryWriter writer = JsonReaderWriterFactory.CreateJsonWriter(buffer, new UTF8Encoding(false)))
                {
                    found.WriteTo(writer);
                }
                Reply(context, HttpStatusCode.OK, "application/json; charset=utf-8", Encoding.UTF8.GetString(buffer.ToArray()));
            }
        }

        /// <summary>
        /// The JSON name of a field of the reader's XML view: the element name, or its item
        /// attribute where the name is no XML name.
        /// </summary>
        private static string FieldName(XElement field)
        {
            return (string)field.Attribute("item") ?? field.Name.LocalName;
        }

        private void Reply(HttpListenerContext context, HttpStatusCode status, string contentType, string text)
        {
            lock (m_syncObject)
            {
                m_requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + (int)status);
            }

            byte[] body = Encoding.UTF8.GetBytes(text);
            HttpListenerResponse response = context.Response;
            response.StatusCode = (int)status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
