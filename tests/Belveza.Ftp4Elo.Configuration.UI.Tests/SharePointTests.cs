/*
 * Runs SharePointConnectionHelper and the SharePoint repository page against a Graph service on a
 * free loopback port. The first test starts StandInGraphService in process over the Site JSON and
 * takes a field through create, rename and delete. The second launches SharePointGraphService.exe
 * under mono on the sample graph data, clicks Test connection on the page and reads the message
 * box it shows. Both store an AzureClientSecret in a JsonConfigStore on the temp folder and give
 * the repository its Id as CredentialId. Both also point GraphHelper's static default endpoints at
 * the service.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Belveza.Azure.Graph;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.Security;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using SharePointGraphService;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The SharePoint helper against the stand-in Graph service on a loopback port.
    /// </summary>
    public class SharePointTests
    {
        /// <summary>
        /// One application with its client secret, and one site with two lists: a document library
        /// with a single Title column, and a generic list named Tasks with no columns.
        /// </summary>
        internal const string Site = "{\"applications\":[{\"tenantId\":\"t1\",\"clientId\":\"app1\",\"clientSecret\":\"s3cret\"}],"
            + "\"sites\":[{\"id\":\"localhost,1,2\",\"name\":\"Docs\",\"displayName\":\"Documents\",\"webUrl\":\"http://localhost/sites/Docs\",\"lists\":["
            + "{\"id\":\"11111111-1111-1111-1111-111111111111\",\"name\":\"Shared\",\"displayName\":\"Shared Documents\",\"webUrl\":\"http://localhost/sites/Docs/Shared\",\"list\":{\"template\":\"documentLibrary\",\"hidden\":false},"
            + "\"columns\":[{\"id\":\"22222222-2222-2222-2222-222222222222\",\"name\":\"Title\",\"displayName\":\"Title\",\"hidden\":false,\"readOnly\":false,\"text\":{}}]},"
            + "{\"id\":\"44444444-4444-4444-4444-444444444444\",\"name\":\"Tasks\",\"displayName\":\"Tasks\",\"list\":{\"template\":\"genericList\",\"hidden\":false},\"columns\":[]}]}]}";

        /// <summary>
        /// Port 0 lets the system pick a free loopback port; the listener is stopped at once so
        /// that the service can bind the number returned.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void HelperListsLibrariesAndFieldsAndCreatesRenamesAndDeletesAField()
        {
            using (var folder = new TestFolder())
            {
                File.WriteAllText(folder.File("graph.json"), Site);
                var store = new JsonConfigStore(folder.Path);
                var secret = new AzureClientSecret { TenantId = "t1", ApplicationId = "app1", ClientSecret = "s3cret" };
                // Adds the secret to the credential store file in the folder; the repository
                // refers to it only by secret.Id.
                store.Query<CredentialStoreFile>().ClientSecrets.Add(secret);
                var repository = new SharePointRepository { SiteUrl = "http://localhost/sites/Docs", CredentialId = secret.Id };
                const string library = "11111111-1111-1111-1111-111111111111";

                using (var service = new StandInGraphService(FreePort(), folder.File("graph.json")).Start())
                {
                    // GraphHelper's defaults are static, so every later Graph call in this process
                    // goes to this service until they change.
                    GraphHelper.DefaultGraphBaseUrl = service.GraphBaseUrl;
                    GraphHelper.DefaultTokenEndpoint = service.TokenEndpoint;

                    // Only the document library comes back; the Tasks list, whose template is
                    // genericList, is left out.
                    Assert.Equal(new[] { "Shared Documents" }, SharePointConnectionHelper.TestConnection(repository).Select(l => l.Name));

                    SharePointConnectionHelper.CreateField(repository, library, new Belveza.Sharepoint.CustomField { Name = "Customer", DisplayName = "Customer", FieldType = Belveza.Sharepoint.CustomFieldType.Text });
                    // The field is found by InternalName, which is the Name given at creation; its
                    // Id then drives the rename and the delete.
                    var created = SharePointConnectionHelper.GetFields(repository, library).Single(f => f.InternalName == "Customer");
                    Assert.Equal("Text", created.Type);

                    SharePointConnectionHelper.UpdateField(repository, library, created.Id, "Client");
                    Assert.Equal("Client", SharePointConnectionHelper.GetFields(repository, library).Single(f => f.Id == created.Id).Title);

                    SharePointConnectionHelper.DeleteField(repository, library, created.Id);
                    // After the delete, only the Title column from the Site JSON remains.
                    Assert.Equal(new[] { "Title" }, SharePointConnectionHelper.GetFields(repository, library).Select(f => f.InternalName));
                }
            }
        }

        [Fact]
        public void ConsoleStandInOnTheSampleDataConnectsARepositoryFromItsPage()
        {
            using (var folder = new TestFolder())
            {
                File.Copy(Path.Combine(JavaToolsTests.Root(), "stubs", "SharePointGraphService", "sample-graph.json"), folder.File("graph.json"));
                int port = FreePort();
                // Runs the service executable from the test's own base directory, with standard
                // output redirected so that its first line can be read.
                var start = new ProcessStartInfo("mono", "SharePointGraphService.exe " + port + " \"" + folder.File("graph.json") + "\"")
                    { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true };
                var oldContext = SynchronizationContext.Current;
                using (var service = Process.Start(start))
                {
                    try
                    {
                        // ReadLine blocks until the service prints its first line, so no request
                        // is sent before the service is listening.
                        Assert.StartsWith("Listening on", service.StandardOutput.ReadLine());
                        GraphHelper.DefaultGraphBaseUrl = "http://127.0.0.1:" + port + "/v1.0";
                        GraphHelper.DefaultTokenEndpoint = "http://127.0.0.1:" + port + "/{0}/oauth2/v2.0/token";
                        var secret = new AzureClientSecret { ApplicationName = "Sample", TenantId = "contoso.onmicrosoft.com", ApplicationId = "ftp4elo-config", ClientSecret = "sample-secret" };
                        new JsonConfigStore(folder.Path).Query<CredentialStoreFile>().ClientSecrets.Add(secret);
                        // With a WinForms synchronization context, work that the page posts back
                        // to this thread runs when the loop below pumps messages.
                        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                        var page = new SharePointRepositoryControl { DataSource = new SharePointRepository { SiteUrl = "https://contoso.sharepoint.com/sites/Finance", CredentialId = secret.Id } };
                        string message = null;
                        using (var form = new Form())
                        {
                            form.Controls.Add(page);
                            form.Show();
                            // This is registered before the click, so its timer is already running
                            // when the page shows its message box; it records the text and clicks
                            // OK.
                            UserPlay.Next(box => { message = UserPlay.MessageText(box); UserPlay.Click(box, "OK"); });
                            UserPlay.Click(page, "Test connection");
                            // Waits at most 200 × 50 ms, which is 10 seconds, pumping messages,
                            // and stops as soon as the message has been read.
                            for (int i = 0; i < 200 && message == null; i++)
                            {
                                Application.DoEvents();
                                Thread.Sleep(50);
                            }
                        }
                        // The count of two document libraries comes from the sample graph data.
                        Assert.Equal("Connected; the site has 2 document libraries.", message);
                    }
                    finally
                    {
                        // Restores the thread's earlier context and stops the service process,
                        // even when an assertion fails.
                        SynchronizationContext.SetSynchronizationContext(oldContext);
                        service.Kill();
                    }
                }
            }
        }
    }
}
