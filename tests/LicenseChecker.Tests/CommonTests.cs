/*
 * Tests that call Common and its RU member directly, with no dialogs, on the rules the client
 * builds on. These rules cover the password hash, the COM copy of a licence response, the error
 * log, the certificate check, the licence-file format and its encryption, app-data storage, the
 * machine ID and forced TLS. Where they can, the tests recompute the expected value on their own,
 * such as the MD5 of an interface ID or an AES decryption, rather than asking the library. They
 * share the MonoHost collection with ClientTests, so xUnit runs them one at a time with those
 * tests. This matters because some of them change process-wide state: the current directory and
 * ServicePointManager.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography;
using System.Text;
using LicenseCheckerCommon;
using LicenseCheckerCommon.CommonClasses;
using Xunit;

namespace LicenseChecker.Tests
{
    /// <summary>
    /// Jobs M1-M6 and M14: Common as the client uses it, and the rules those jobs rest on
    /// </summary>
    [Collection("Mono host")]
    public class CommonTests
    {
        readonly MonoHost m_Host;

        public CommonTests(MonoHost p_host)
        {
            m_Host = p_host;
        }

        [Fact]
        public void PasswordHash_IsSaltedSha1InLowerCaseHex_AndEmptyPasswordHashesTheEmptyString()
        {
            var common = new Common();

            // "segreta" is the password that ClientTests types, and ClientTests expects this same
            // hash in the CheckLicensing request.
            Assert.Equal("bac8e26da8debba75ea30537825c067197532f71", common.GetPasswordHash("segreta"));
            // This is the well-known SHA-1 of empty input, so an empty password gets no salt
            // added.
            Assert.Equal("da65b2d789c8e4755ffccaefdd482ef14ac16e40", common.GetPasswordHash(""));
        }

        [Fact]
        public void LicenseResponseForCom_CopiesFields_AndTellsEachModuleWhetherItExpired()
        {
            var common = new Common();
            common.LicenseResponse = new LicenseResponse()
            {
                LicenseID = "42",
                devicename = "pc-ufficio",
                messaggio = "risposta di prova",
                Seats = "5",
                extraData = new[] { new LicenseCheckerCommon.CommonClasses.ExtraData() { Name = "Revoke", Value = "1" } },
                EnabledModules = new[]
                {
                    new LicenseCheckerCommon.CommonClasses.EnabledModule() { ModuleName = "Vecchio", ExpirationDate = "01/01/2000 00:00:00" },
                    new LicenseCheckerCommon.CommonClasses.EnabledModule() { ModuleName = "Nuovo", ExpirationDate = "31/12/2999 23:59:59" },
                    new LicenseCheckerCommon.CommonClasses.EnabledModule() { ModuleName = "Senza data" },
                }
            };

            // The dates are read as day/month/year. The date in 2000 is past, so that module is
            // expired. The one in 2999 is not, and a module with no date counts as not expired.
            COM_LicenseResponse response = common.GetLicenseResponse();

            Assert.Equal("42", response.LicenseID);
            Assert.Equal("pc-ufficio", response.DeviceName);
            Assert.Equal("risposta di prova", response.Messaggio);
            Assert.Equal("5", response.Seats);
            Assert.Equal("Revoke=1", string.Join(",", response.ExtraData.Select(d => d.Name + "=" + d.Value)));
            Assert.Equal(new[] { "Vecchio:True", "Nuovo:False", "Senza data:False" },
                         response.EnabledModules.Select(m => m.ModuleName + ":" + m.IsExpired).ToArray());
        }

        [Fact]
        public void ErrorLog_IsAppendedToLcLogInTheCurrentFolder_OnlyInTestVersion()
        {
            string folder = Path.Combine(m_Host.Folder, "log");
            Directory.CreateDirectory(folder);
            // The log goes to the process's current directory, so the test moves it into its own
            // folder and restores it in finally.
            string previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                var common = new Common();
                // Outside test version the call still returns true, but it writes no file.
                Assert.True(common.SetLogError("Sorgente", "errore fuori test"));
                Assert.False(File.Exists(Path.Combine(folder, "LC_log.log")));

                // Once test version is on, both logging methods append to the same file, one line
                // per call.
                Assert.True(common.SetTestVersion(true));
                Assert.True(common.Log_Error("Sorgente", "primo errore"));
                Assert.True(common.SetLogError("Altra", "secondo errore"));

                string[] lines = File.ReadAllLines(Path.Combine(folder, "LC_log.log"));
                Assert.Equal(2, lines.Length);
                // Each line ends with " - source  : message", with two spaces before the colon.
                // The test does not check what comes before that.
                Assert.EndsWith(" - Sorgente  : primo errore", lines[0]);
                Assert.EndsWith(" - Altra  : secondo errore", lines[1]);
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
        }

        [Fact]
        public void CertificateCheck_AcceptsOnlyComodoIssuedLicenseServerCertificates_WithNoPolicyErrors()
        {
            var common = new Common();
            // The certificate passes only when every condition holds: a Comodo issuer name, a
            // subject under licenseserver, and no policy errors. Each of the following cases
            // breaks just one of them.
            var good = MakeCertificate("CN=COMODO RSA Domain Validation CA", "CN=*.licenseserver.example");

            Assert.True(common.CheckCertificate(this, good, null, SslPolicyErrors.None));
            Assert.False(common.CheckCertificate(this, good, null, SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.False(common.CheckCertificate(this, MakeCertificate("CN=Other CA", "CN=*.licenseserver.example"), null, SslPolicyErrors.None));
            Assert.False(common.CheckCertificate(this, MakeCertificate("CN=COMODO RSA Domain Validation CA", "CN=www.other.example"), null, SslPolicyErrors.None));
        }

        [Fact]
        public void LicenseFileContent_HasOneLinePerFilledField_KeyedOnThePartBeforeTheUnderscore()
        {
            var common = new Common() { ProductName = "ProdottoFile" };

            // The key is the part of MachineGUID before the underscore, "abc", padded on the left
            // with zeros to 16 characters, which gives "0000000000000abc".
            string content = common.GetLCFileContent(new LCFileProperties() { MachineGUID = "abc_DEF12345", Username = "mario" });

            // Lines end in CRLF, and a tab separates each tag from its encrypted value. ED is
            // written even though the test fills only MachineGUID and Username.
            var lines = content.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t')).ToList();
            Assert.Equal(new[] { "MG", "US", "ED" }, lines.Select(l => l[0]).ToArray());
            // The decrypted text keeps its quotes, so each value is written as a JSON string
            // before it is encrypted.
            Assert.Equal("\"abc_DEF12345\"", Decrypt(lines[0][1], "0000000000000abc"));
            Assert.Equal("\"mario\"", Decrypt(lines[1][1], "0000000000000abc"));
        }

        [Fact]
        public void LicenceStorage_RoundTripsValuesThroughTheAppDataFile_AndIsCleared()
        {
            var common = new Common() { ProductName = "ProdottoArchivio" };
            // Setting RU properties writes them to the product's app-data file, as a second Common
            // with the same product name then reads them back.
            common.RU.DeviceName = "pc-ufficio";
            common.RU.EnabledModules = new[] { new LicenseCheckerCommon.CommonClasses.EnabledModule() { ModuleName = "Stampa", Position = 2 } };

            var reader = new Common() { ProductName = "ProdottoArchivio" };
            Assert.Equal("pc-ufficio", reader.RU.DeviceName);
            Assert.Equal("Stampa:2", string.Join(",", reader.RU.EnabledModules.Select(m => m.ModuleName + ":" + m.Position)));
            // The device name is not stored in the file as plain text.
            Assert.DoesNotContain("pc-ufficio", File.ReadAllText(reader.RU.CommonAppDataFilePath));

            reader.ClearLicenseRegistry();
            Assert.False(File.Exists(reader.RU.CommonAppDataFilePath));
            // After the other instance clears the file, this one also reads null, so neither
            // instance keeps the value apart from the file.
            Assert.Null(common.RU.DeviceName);
        }

        [Fact]
        public void MachineId_IsTheMachineGuid_OrGainsTheHashOfTheFirstNetworkInterface()
        {
            var common = new Common() { ProductName = "ProdottoMacchina" };
            // By default the machine ID is the registry MachineGuid, which the host set.
            Assert.Equal(m_Host.MachineGuid, common.RU.GetMachineGuidString());
            Assert.Equal(m_Host.MachineGuid, common.RU.MachineGUID);

            common.SetUseNetworkInterface(true);
            string interfaceId = NetworkInterface.GetAllNetworkInterfaces().First(n => n.OperationalStatus == OperationalStatus.Up).Id;
            // Expected suffix: the uppercase hex MD5 of the Id of the first interface that is up,
            // which is 32 characters.
            string hash = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(interfaceId)).Select(b => b.ToString("X2")));
            Assert.Equal(m_Host.MachineGuid + "_" + hash, common.RU.GetMachineGuidString());
            Assert.Equal(m_Host.MachineGuid + "_" + hash, common.RU.MachineGUID);
            Assert.True(common.RU.CheckMACInterface(common.RU.MachineGUID));
            // The same hash with another GUID is rejected, so the check covers the GUID part and
            // not only the interface part.
            Assert.False(common.RU.CheckMACInterface(Guid.NewGuid() + "_" + hash));
        }

        [Fact]
        public void ForcedTls_SetsTls11Tls12AndTls13()
        {
            var previous = ServicePointManager.SecurityProtocol;
            try
            {
                // Passing true forces the TLS set. SecurityProtocol is process-wide, hence the
                // restore in finally.
                new Common(true);

                Assert.Equal(SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolTypeExtensions.Tls13, ServicePointManager.SecurityProtocol);
            }
            finally
            {
                ServicePointManager.SecurityProtocol = previous;
            }
        }

        static System.Security.Cryptography.X509Certificates.X509Certificate MakeCertificate(string p_issuer, string p_subject)
        {
            // The certificate is signed with its own 1024-bit key. The issuer is only a name, so
            // these cases test the names CheckCertificate reads, not a real chain.
            var rsa = new RSACryptoServiceProvider(1024);
            var builder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = new byte[] { 1 },
                IssuerName = p_issuer,
                SubjectName = p_subject,
                NotBefore = DateTime.Now.AddDays(-1),
                NotAfter = DateTime.Now.AddDays(1),
                SubjectPublicKey = rsa
            };
            return new System.Security.Cryptography.X509Certificates.X509Certificate(builder.Sign(rsa));
        }

        static string Decrypt(string p_base64, string p_key)
        {
            // The 16-byte key also serves as the IV, which gives AES-128. RijndaelManaged's
            // defaults apply: CBC mode with PKCS7 padding.
            using (var aes = new RijndaelManaged() { Key = Encoding.UTF8.GetBytes(p_key), IV = Encoding.UTF8.GetBytes(p_key) })
            using (var decryptor = aes.CreateDecryptor())
            {
                var bytes = Convert.FromBase64String(p_base64);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
