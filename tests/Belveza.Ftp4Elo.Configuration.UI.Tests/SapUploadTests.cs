/*
 * Drives the SAP repository page against StandInHttpService, a local HTTP service started on port
 * 0 that works out of a temp folder. One test runs the page's test-connection handler and checks
 * the upload that the service stored in the folder. The other opens the BAPI call dialog, sends a
 * request and checks the answer built from a JSON record file placed in the folder. Both host the
 * page in a shown form and close every dialog it opens, by a timer or by UserPlay.WhileModal, so
 * that the modal calls return.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using DevExpress.XtraEditors;
using Ftp4EloHttpService;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class SapUploadTests
    {
        [Fact]
        public void TestConnectionUploadsTheConnectorSettingsToTheEndpoint()
        {
            using (var folder = new TestFolder())
            using (var service = new StandInHttpService(0, new string[0], folder.Path).Start())
            {
                // IndexConnectorURL points the page at the local service, and the alias 4X
                // reappears in the expected upload name rep-4X.xml.
                var repository = new SAPRepository
                {
                    AliasName = "4X", IndexConnectorURL = service.BaseUrl + "IndexConnector/",
                    Host = "localhost", UserName = "sapuser", Password = "secret", SystemID = "PRD", Client = "100",
                };
                var page = new SAPRepositoryControl { DataSource = repository };
                // A shown form gives the page a handle and runs its data binding, as the program
                // does.
                var form = new Form();
                form.Controls.Add(page);
                form.Show();

                // The page reports the result in a message box; the timer closes it as a user would.
                var closer = new Timer { Interval = 300 };
                // Every 300 ms this closes each open form except the host, which ends a modal
                // message box so that the handler call below can return.
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        open.Close();
                };
                closer.Start();
                // The button's Click handler is private, so it is called by reflection with the
                // page as sender; the call blocks until the message box is closed.
                typeof(SAPRepositoryControl).GetMethod("cmdTestConnection_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
                closer.Stop();
                form.Close();

                // The assertions expect the service to store the upload as rep-<alias>.xml in its
                // folder, with the system ID PRD among the settings.
                string upload = Path.Combine(folder.Path, "rep-4X.xml");
                Assert.True(File.Exists(upload));
                Assert.Contains("PRD", File.ReadAllText(upload));
            }
        }

        [Fact]
        public void CallBapiAnswersTheFunctionsRecordOfTheRequestsParameters()
        {
            using (var folder = new TestFolder())
            using (var service = new StandInHttpService(0, new string[0], folder.Path).Start())
            {
                // The file holds two records, and the request below asks for DOCID 2, so the
                // answer must contain the second record's title.
                File.WriteAllText(folder.File("bapi-Z_DOC_GET.json"), "[{\"DOCID\":\"1\",\"TITLE\":\"First\"},{\"DOCID\":\"2\",\"TITLE\":\"Second\"}]");
                var repository = new SAPRepository { AliasName = "4X", IndexConnectorURL = service.BaseUrl + "IndexConnector/", HTTPUserName = "sap", HTTPPassword = "secret" };
                var page = new SAPRepositoryControl { DataSource = repository };
                var form = new Form();
                form.Controls.Add(page);
                form.Show();
                string response = null;
                UserPlay.WhileModal(dialog =>
                {
                    // memos[0] takes the request and memos[1] shows the answer.
                    var memos = UserPlay.AllControls(dialog).OfType<MemoEdit>().ToList();
                    UserPlay.AllControls(dialog).OfType<ComboBoxEdit>().Single().Text = "Z_DOC_GET";
                    memos[0].Text = "<request><DOCID>2</DOCID></request>";
                    UserPlay.Click(dialog, "Call");
                    // The answer arrives after the Call click returns; pumping messages lets it
                    // fill the second memo, and its first non-empty text ends the wait.
                    while (memos[1].Text.Length == 0)
                        Application.DoEvents();
                    response = memos[1].Text;
                    // Closing the dialog ends the modal call that the Call BAPI... click opened,
                    // so WhileModal's run step returns.
                    dialog.Close();
                }, () => UserPlay.Click(page, "Call BAPI..."));
                form.Close();

                Assert.Contains("\"TITLE\":\"Second\"", response);
            }
        }
    }
}
