/*
 * Tests that drive the client's login dialog the way a host program does, against the local
 * licence server. Each test first queues the forms and message boxes it expects in a FormsScript.
 * It then calls openLoginForm or DoLogin, which block in a modal loop while the script's timer
 * clicks and types on the same thread. Afterwards it checks the returned Common and the request
 * lines the server logged, which it reads through the shared MonoHost fixture. The script must
 * exist before the dialog opens, and it is disposed before the next dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LicenseCheckerClientNET;
using LicenseCheckerCommon;
using Xunit;

namespace LicenseChecker.Tests
{
    /// <summary>
    /// Jobs C1-C8: the client library as a host calls it, against the licence server's stand-in
    /// </summary>
    [Collection("Mono host")]
    public class ClientTests
    {
        /// <summary>
        /// Besides naming the product in the dialog, this name also selects the stored licence file
        /// that Common.RU reads, as in the two tests that build a Common with it.
        /// </summary>
        const string Product = "Prodotto";

        readonly MonoHost m_Host;

        public ClientTests(MonoHost p_host)
        {
            m_Host = p_host;
            // The constructor reads and throws away the server lines that are already logged, so
            // each later TakeServerLines in a test holds only the requests that test made.
            m_Host.TakeServerLines();
        }

        [Fact]
        public void SignIn_SendsTheHashedPassword_ShowsTheServersRefusal_AndReturnsTheCancelledLogin()
        {
            // These are set inside the step, which runs on this thread from the dialog's loop, and
            // are read only after openLoginForm has returned.
            string deviceId = null, version = null;
            var login = new wfrm_login();
            Common common;
            // One dialog, then exactly one message box: the refusal that follows sign-in. If
            // either never appears, Done stays false after the script's timeout.
            using (var script = new FormsScript()
                .On("frm_Login", f =>
                {
                    deviceId = FormsScript.Find<TextBox>(f, "txt_Identificativo").Text;
                    version = FormsScript.Find<Label>(f, "labelVersion").Text;
                    SignIn(f);
                })
                .Message())
            {
                // Returns only when the dialog closes, which the refusal does here without a
                // Cancel click.
                common = login.openLoginForm(Product, "1.0", "Server: localhost");
                Assert.True(script.Done);
                Assert.Equal(new[] { LicenseServer.Program.RefusalMessage }, script.Messages);
            }

            Assert.Equal(m_Host.MachineGuid, deviceId);
            Assert.Equal("Versione: 1.0", version);
            Assert.False(common.loginOk);
            // A refused sign-in returns the same cancelled ID as pressing Cancel.
            Assert.Equal("CPAK_CANCEL_LOGIN", common.LicenseResponse.LicenseID);
            string request = m_Host.TakeServerLines().Single(l => l.StartsWith("POST CheckLicensing "));
            // The pwd field holds the hash that CommonTests expects from
            // GetPasswordHash("segreta"), not the typed text.
            Assert.Contains("\"user\":\"mario.rossi\",\"pwd\":\"bad01a26c03b7a2316c85ea914e3730bda64e281\"", request);
            // The imei field carries the machine GUID, which is the same value the dialog showed
            // as its device ID.
            Assert.Contains("\"imei\":\"" + m_Host.MachineGuid + "\"", request);
        }

        [Fact]
        public void SignIn_AsksForBothFields_AndCancelGivesTheCancelledLogin()
        {
            var login = new wfrm_login();
            Common common;
            using (var script = new FormsScript()
                .On("frm_Login", f =>
                {
                    FormsScript.Find<TextBox>(f, "txt_Username").Text = "mario.rossi";
                    // With the password left empty, Login shows the prompt and leaves the dialog
                    // open, so a second step on frm_Login is needed to cancel.
                    FormsScript.Find<Button>(f, "btn_Login").PerformClick();
                })
                .Message()
                .On("frm_Login", f => FormsScript.Find<Button>(f, "btn_Cancel").PerformClick()))
            {
                common = login.openLoginForm(Product, "1.0", "Server: localhost", true);
                Assert.True(script.Done);
                Assert.Equal(new[] { "Inserire username e password per procedere." }, script.Messages);
            }

            Assert.False(common.loginOk);
            Assert.Equal("CPAK_CANCEL_LOGIN", common.LicenseResponse.LicenseID);
            // The check for empty fields is made by the client: nothing reaches the server.
            Assert.Empty(m_Host.TakeServerLines());
        }

        [Fact]
        public void SignIn_EyeIconShowsAndHidesThePassword_AndEnterInThePasswordLogsIn()
        {
            var shown = new System.Collections.Generic.List<char>();
            using (var script = new FormsScript()
                .On("frm_Login", f =>
                {
                    var password = FormsScript.Find<TextBox>(f, "txt_Password");
                    var eye = FormsScript.Find<PictureBox>(f, "pcbViewPsw");
                    FormsScript.Find<TextBox>(f, "txt_Username").Text = "mario.rossi";
                    password.Text = "segreta";
                    FormsScript.Click(eye);
                    // Read after each eye click: the first shows the text ('\0'), the second masks
                    // it again ('*').
                    shown.Add(password.PasswordChar);
                    FormsScript.Click(eye);
                    shown.Add(password.PasswordChar);
                    // Enter typed in the password box signs in like btn_Login, which the single
                    // CheckLicensing request below confirms.
                    FormsScript.KeyPress(password, '\r');
                })
                .Message())
            {
                new wfrm_login().openLoginForm(Product, "1.0", "Server: localhost");
                Assert.True(script.Done);
                Assert.Equal(new[] { LicenseServer.Program.RefusalMessage }, script.Messages);
            }

            Assert.Equal(new[] { '\0', '*' }, shown);
            Assert.Single(m_Host.TakeServerLines(), l => l.StartsWith("POST CheckLicensing "));
        }

        [Fact]
        public void SignIn_WithNoServerReachable_ShowsTheOnlineCheckError()
        {
            // The finally block restarts the server, so the later tests in the collection still
            // have one.
            m_Host.StopServer();
            try
            {
                using (var script = new FormsScript()
                    .On("frm_Login", SignIn)
                    .Message())
                {
                    var common = new wfrm_login().openLoginForm(Product, "1.0", "Server: localhost");
                    Assert.True(script.Done);
                    Assert.False(common.loginOk);
                    // With no server, the client shows its own error text instead of a server
                    // message.
                    Assert.StartsWith("Login Error. Please check your username and password", script.Messages.Single());
                }
            }
            finally
            {
                m_Host.StartServer();
            }
        }

        [Fact]
        public void StartOfTheDialog_WithNoStoredLicence_AsksTheServerNothingAndOpensTheDialog()
        {
            // Utils built with no Common. With no licence stored, DoLogin opens the dialog without
            // first asking the server anything.
            var utils = new Utils(null);
            using (var script = new FormsScript()
                .On("frm_Login", f => FormsScript.Find<Button>(f, "btn_Cancel").PerformClick()))
            {
                utils.DoLogin(Product, "1.0", "Server: localhost");
                Assert.True(script.Done);
            }

            Assert.False(utils.IsLoginOk());
            Assert.Empty(m_Host.TakeServerLines());
        }

        [Fact]
        public void LicenceFile_CopiesTheDeviceId_AsksForAFile_AndRefusesFilesNotMadeForThisMachine()
        {
            // one keyed on another machine's GUID, which does not decrypt here, and one for this
            // machine's GUID with another network interface, which decrypts to another device ID
            string otherMachine = LicenceFile("altra-macchina.licx", Guid.NewGuid().ToString());
            // The machine GUID plus "_" and 32 hex digits has the same shape as the MD5-suffixed
            // ID in CommonTests. It decrypts here, because the key comes from the GUID part, but
            // it names another device.
            string otherInterface = LicenceFile("altra-scheda.licx", m_Host.MachineGuid + "_0123456789ABCDEF0123456789ABCDEF");
            string deviceId = null, clipboard = null;
            using (var script = new FormsScript()
                .On("frm_Login", f =>
                {
                    // Switching to the licence-file mode. The device ID is then read from that
                    // same text box.
                    FormsScript.Find<RadioButton>(f, "rb_DaFile").Checked = true;
                    deviceId = FormsScript.Find<TextBox>(f, "txt_Identificativo").Text;
                    // The copy icon puts the device ID on the clipboard and reports it in a
                    // message box, which the next step closes.
                    FormsScript.Click(FormsScript.Find<PictureBox>(f, "img_Copy"));
                })
                .Message()
                .On("frm_Login", f =>
                {
                    clipboard = Clipboard.GetText();
                    // Pressing Login before any file is chosen gives the "select a file" message.
                    FormsScript.Find<Button>(f, "btn_Login").PerformClick();
                })
                .Message()
                .On("frm_Login", f => FormsScript.Click(FormsScript.Find<PictureBox>(f, "img_FileOpen")))
                .OnOpenFileDialog(otherMachine)
                .On("frm_Login", f => FormsScript.Find<Button>(f, "btn_Login").PerformClick())
                .Message()
                .On("frm_Login", f => FormsScript.Click(FormsScript.Find<PictureBox>(f, "img_FileOpen")))
                .OnOpenFileDialog(otherInterface)
                .On("frm_Login", f => FormsScript.Find<Button>(f, "btn_Login").PerformClick())
                .Message()
                .On("frm_Login", f => FormsScript.Find<Button>(f, "btn_Cancel").PerformClick()))
            {
                // Messages come in the order of the four Message steps: copy, no file, the file
                // for the other machine, then the file for the other interface.
                new wfrm_login().openLoginForm(Product, "1.0", "Server: localhost");
                Assert.True(script.Done);
                Assert.Equal("Testo copiato negli appunti", script.Messages[0]);
                Assert.Equal("Selezionare un file di licenza per procedere.", script.Messages[1]);
                // The file keyed on another machine's GUID gives this "(2)" refusal.
                Assert.Equal("Impossibile procedere all'abilitazione della licenza.Contattare il supporto. (2)", script.Messages[2]);
                // The file that decrypts but names another interface gives the import error.
                Assert.StartsWith("Error importing license file.", script.Messages[3]);
            }

            Assert.Equal(deviceId, clipboard);
            // This is the app-data file where Common keeps the licence for this product name.
            string stored = new Common() { ProductName = Product }.RU.CommonAppDataFilePath;
            // The refused file's first (MG) line must not have been copied into the stored
            // licence. The assertion also holds if no file was stored.
            Assert.False(File.Exists(stored) && File.ReadAllText(stored).Contains(File.ReadAllLines(otherInterface)[0]));
        }

        /// <summary>
        /// Types the credentials the stand-in refuses and presses Login
        /// </summary>
        static void SignIn(Form p_login)
        {
            FormsScript.Find<TextBox>(p_login, "txt_Username").Text = "mario.rossi";
            FormsScript.Find<TextBox>(p_login, "txt_Password").Text = "segreta";
            FormsScript.Find<Button>(p_login, "btn_Login").PerformClick();
        }

        string LicenceFile(string p_name, string p_machineId)
        {
            string path = Path.Combine(m_Host.Folder, p_name);
            // The library's own writer builds the file with only MachineGUID filled, so the
            // content is in the format the dialog imports.
            File.WriteAllText(path, new Common() { ProductName = Product }.GetLCFileContent(new LicenseCheckerCommon.CommonClasses.LCFileProperties() { MachineGUID = p_machineId }));
            return path;
        }

        [Fact]
        public void WhenNotSignedIn_InfoLogoutAndApplicationExitDoNothing_AndInsertLogReachesTheServer()
        {
            var login = new wfrm_login();
            using (var script = new FormsScript()
                .On("frm_Login", f => FormsScript.Find<Button>(f, "btn_Cancel").PerformClick()))
            {
                login.openLoginForm(Product, "1.0", "Server: localhost");
            }

            // Without a sign-in, info and logout return false, and ApplicationExit sends nothing,
            // as the empty line list shows.
            Assert.False(login.info(Product, "1.0", "Server: localhost"));
            Assert.False(login.logout());
            login.ApplicationExit();
            Assert.Empty(m_Host.TakeServerLines());

            // InsertLog still reaches the server, with the text in customMessage, even though no
            // one is signed in.
            login.InsertLog("Avvio del modulo di stampa");
            string request = m_Host.TakeServerLines().Single();
            Assert.StartsWith("POST InsertLog ", request);
            Assert.Contains("\"customMessage\":\"Avvio del modulo di stampa\"", request);
        }

        [Fact]
        public void LicenceQueries_RunOnTheLicenceResponse_AndThePerLicenceExtraDataIsRefused()
        {
            var common = new Common() { ProductName = Product };
            // The response is set directly, so these queries read only what the test puts in
            // memory and make no server call.
            common.LicenseResponse = new LicenseCheckerCommon.CommonClasses.LicenseResponse()
            {
                EnabledModules = new[] { new LicenseCheckerCommon.CommonClasses.EnabledModule() { ModuleName = "Stampa" } },
                extraData = new[]
                {
                    new LicenseCheckerCommon.CommonClasses.ExtraData() { Name = "Revoke", Value = "1", ModuleName = "Generale" },
                    new LicenseCheckerCommon.CommonClasses.ExtraData() { Name = "revoke", Value = "2", ModuleName = "Stampa" },
                }
            };
            var utils = new Utils(common);

            // Module names match regardless of case.
            Assert.True(utils.IsModuleEnabled("STAMPA"));
            Assert.False(utils.IsModuleEnabled("Magazzino"));
            // Both entries match "REVOKE" regardless of case, and this overload returns the value
            // "1" from the Generale entry.
            Assert.Equal("1", utils.GetExtraData("REVOKE"));
            // A name with no match gives the empty string, not null.
            Assert.Equal("", utils.GetExtraData("Assente"));
            Assert.Equal("2", utils.GetModuleExtraData("Revoke", "stampa"));
            Assert.Equal("", utils.GetModuleExtraData("Revoke", "Magazzino"));
            // Setting LicenseResponse does not count as signed in.
            Assert.False(utils.IsLoginOk());

            // The overload that takes a licence ID asks the server. The server's refusal, with
            // Code 1 and a Message, comes back as an Exception carrying that message.
            var refused = Assert.Throws<Exception>(() => utils.GetModuleExtraData(new[] { "Revoke" }, new[] { "Generale" }, 12));
            Assert.Equal(LicenseServer.Program.RefusalMessage, refused.Message);
            // The licence ID is sent as a JSON number.
            Assert.Contains("\"licenseID\":12", m_Host.TakeServerLines().Single(l => l.StartsWith("POST GetExtraData ")));
        }
    }
}
