/*
 * Runs Common's server calls against the licence server that MonoHost starts, and RestClient
 * against a local listener of the file's own. Each test makes its calls, then reads back what the
 * server printed through TakeServerLines to check the requests it received. The class shares the
 * "Mono host" collection, so the server's printed lines and its registry are shared with the other
 * test classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using LicenseCheckerCommon;
using Xunit;

namespace LicenseChecker.Tests
{
    /// <summary>
    /// Jobs M7-M13: Common's server calls against the licence server's stand-in, and the REST client
    /// </summary>
    [Collection("Mono host")]
    public class ServerCallsTests
    {
        readonly MonoHost m_Host;

        public ServerCallsTests(MonoHost p_host)
        {
            m_Host = p_host;
            // drops lines left by earlier tests, so each test sees only the requests it made
            // itself
            m_Host.TakeServerLines();
        }

        [Fact]
        public void CheckUpdates_GivesTheNewestHigherRelease_OrNone_AndRefusesAnUnparsableVersion()
        {
            var found = new Common() { ProductName = "Prodotto", ProductVersion = "1.0" }.CheckUpdates();
            Assert.True(found.Esito);
            Assert.True(found.NewVersion);
            Assert.Equal("GetReleaseById/2", found.Url);
            Assert.Equal("Nuovo modulo di stampa", found.Notes);
            // the version "1.0" travels as the JSON number 1
            Assert.Contains("{\"appname\":\"Prodotto\",\"version\":1}", m_Host.TakeServerLines().Single());

            var none = new Common() { ProductName = "Prodotto", ProductVersion = "1.2" }.CheckUpdates();
            Assert.True(none.Esito);
            Assert.False(none.NewVersion);

            // clears the "1.2" request so that the check below covers only the "1.2.3" call
            m_Host.TakeServerLines();
            // a version with three parts is refused before any request goes out, so the server
            // prints nothing
            Assert.False(new Common() { ProductName = "Prodotto", ProductVersion = "1.2.3" }.CheckUpdates().Esito);
            Assert.Empty(m_Host.TakeServerLines());
        }

        [Fact]
        public void SaveApplicationLogin_ReachesTheServer()
        {
            new Common().SaveApplicationLogin(new SaveApplicationLogin_Req() { LicenseId = 12, Username = "mario.rossi", Release = "1.0.3" });

            string request = m_Host.TakeServerLines().Single();
            Assert.StartsWith("POST SaveApplicationLogin ", request);
            Assert.Contains("\"LicenseId\":12", request);
            Assert.Contains("\"Username\":\"mario.rossi\"", request);
        }

        [Fact]
        public void LicenseDevices_AreTheServersList()
        {
            Assert.Empty(new Common().GetLicenseDevices("12,13"));
            // the ids go in the path as given, and nothing follows the path on the printed line
            Assert.Equal("GET GetLastLicenseDevices/12,13 ", m_Host.TakeServerLines().Single());
        }

        [Fact]
        public void Releases_GiveTotalAndRowsAfterSkipAndTake_AndAReleaseFileWithItsName()
        {
            var common = new Common();

            // skip 1 and take 1 of the three releases leave a single row, the one with Id 2
            var data = common.GetReleaseData(new JavaScriptSerializer().Serialize(new LC_DataParams() { skip = 1, take = 1 }));
            Assert.Equal(3, data.Total);
            // Data is typed object and holds one dictionary per row
            var row = ((System.Collections.IEnumerable)data.Data).Cast<Dictionary<string, object>>().Single();
            Assert.Equal(2, row["Id"]);

            var file = common.GetReleaseFile(2);
            Assert.Equal("Prodotto_1.2.txt", file.FileName);
            Assert.Equal("Prodotto 1.2\n", Encoding.UTF8.GetString(file.FileContent));

            // Common lets the HTTP error through, so a missing release surfaces as a WebException
            // carrying the 404 response
            var missing = Assert.Throws<WebException>(() => common.GetReleaseFile(99));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
        }

        [Fact]
        public void ExtraDataOfALicence_IsRefusedWithTheServersMessage_InBothForms()
        {
            var common = new Common() { ProductName = "Prodotto", ProductVersion = "1.0" };

            // both overloads throw a plain Exception whose message is the one the server refused
            // with
            Assert.Equal(LicenseServer.Program.RefusalMessage, Assert.Throws<Exception>(() => common.GetExtraDataList("mario.rossi", common.GetPasswordHash("segreta"))).Message);
            Assert.Equal(LicenseServer.Program.RefusalMessage, Assert.Throws<Exception>(() => common.GetExtraDataList(12)).Message);

            var requests = m_Host.TakeServerLines();
            // the lines come in call order, so requests[0] is the user and password call and
            // requests[1] the licence id call
            Assert.Contains("\"user\":\"mario.rossi\",\"pwd\":\"bad01a26c03b7a2316c85ea914e3730bda64e281\"", requests[0]);
            Assert.Contains("\"licenseID\":12", requests[1]);
        }

        [Fact]
        public void Revoke_IsRefused_AndLeavesTheStoredData()
        {
            // a product name of its own keeps this test's stored licence data apart from the other
            // tests' data
            var common = new Common() { ProductName = "ProdottoRevoca" };
            common.RU.DeviceName = "pc-ufficio";

            Assert.Equal(EsitoLC.Errore, common.RevokeLicense(true).esitoLC);
            Assert.Equal(EsitoLC.Errore, common.RevokeLicense(false).esitoLC);

            // only the first two words, verb and path, are compared, since the rest of each line
            // is the request body
            Assert.Equal(new[] { "POST AutoRevokeLicense", "POST RevokeLicense" }, m_Host.TakeServerLines().Select(l => string.Join(" ", l.Split(' ').Take(2))).ToArray());
            Assert.Equal("pc-ufficio", common.RU.DeviceName);
            // removes the licence data this test stored, as the registry outlives the test
            common.ClearLicenseRegistry();
        }

        [Fact]
        public void RestClient_SendsJsonWithoutExcludedNullOrIgnoredProperties_AndBasicAuthorization()
        {
            using (var capture = new RequestCapture())
            {
                var client = new RestClient(capture.Url, HttpVerb.POST) { Username = "utente", Password = "chiave" };
                var body = new Richiesta() { Nome = "Prodotto", Password = "segreta", Note = null, Interno = "nascosto" };

                // with an exclusion list the lower-case name "password" still drops Password, and
                // the null Note is left out, yet Interno is sent despite ScriptIgnore
                client.MakeRequest(body, new List<string>() { "password" }, new List<Type>() { typeof(Richiesta) });
                Assert.Equal("{\"Nome\":\"Prodotto\",\"Interno\":\"nascosto\"}", capture.Body);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("utente:chiave")), capture.Authorization);
                Assert.Equal("application/json", capture.ContentType);
                // getDeserializedData reads the answer to the last request made
                Assert.Equal("ricevuto", client.getDeserializedData<Dictionary<string, string>>()["esito"]);

                client.MakeRequestNotNull(body, new List<Type>() { typeof(Richiesta) });
                // without the name list Password is sent, while the null Note and the ScriptIgnore
                // Interno are both left out
                Assert.Equal("{\"Nome\":\"Prodotto\",\"Password\":\"segreta\"}", capture.Body);

                client.MakeRequest(body);
                // the plain overload keeps the null Note and still leaves out Interno
                Assert.Equal("{\"Nome\":\"Prodotto\",\"Password\":\"segreta\",\"Note\":null}", capture.Body);
            }
        }

        /// <summary>
        /// each property meets a different rule: always sent, excluded by name, null, or marked
        /// ScriptIgnore
        /// </summary>
        public class Richiesta
        {
            public string Nome { get; set; }
            public string Password { get; set; }
            public string Note { get; set; }
            [ScriptIgnore]
            public string Interno { get; set; }
        }

        /// <summary>
        /// Answers every request with a fixed JSON and keeps the last one as it arrived
        /// </summary>
        sealed class RequestCapture : IDisposable
        {
            readonly HttpListener m_Listener = new HttpListener();

            /// <summary>
            /// a port other than MonoHost.Port, so this listener and the licence server can run
            /// together
            /// </summary>
            public string Url => "http://127.0.0.1:18734/cattura/";
            public string Body { get; private set; }
            public string Authorization { get; private set; }
            public string ContentType { get; private set; }

            public RequestCapture()
            {
                m_Listener.Prefixes.Add(Url);
                m_Listener.Start();
                // one request is awaited at a time; Answer asks for the next one after it has
                // replied
                m_Listener.BeginGetContext(Answer, null);
            }

            void Answer(IAsyncResult p_result)
            {
                HttpListenerContext context;
                // after Dispose closes the listener, the pending wait ends in an exception and the
                // callback stops there
                try { context = m_Listener.EndGetContext(p_result); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // the body and headers are stored before the response is closed, so they are
                    // already set when the client's call returns
                    Body = reader.ReadToEnd();
                }
                Authorization = context.Request.Headers["Authorization"];
                ContentType = context.Request.ContentType;
                var bytes = Encoding.UTF8.GetBytes("{\"esito\":\"ricevuto\"}");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                m_Listener.BeginGetContext(Answer, null);
            }

            public void Dispose()
            {
                // closing the listener ends the pending wait, which Answer catches and returns
                // from
                m_Listener.Close();
            }
        }
    }
}
