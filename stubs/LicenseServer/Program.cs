// Stand-in for the vendor's licence server: a plain HttpListener on 127.0.0.1 that serves the
// operations LicenseCheckerCommon.Common calls, so that the client can run here. It checks no
// credentials and always refuses a licence; it is not the vendor's server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace LicenseServer
{
    public class Program
    {
        public const string ServicePath = "/LicenseCheckerServer/LicenseChecker.svc/restssl/";
        public const string RefusalMessage = "Licenza non riconosciuta dal server delle licenze.";

        static readonly JavaScriptSerializer m_Serializer = new JavaScriptSerializer();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8733;
            Start(port);
            Console.WriteLine("Server licenze (stand-in) in ascolto su http://127.0.0.1:{0}{1}", port, ServicePath);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Avvia il listener sulla porta indicata e serve le richieste in background
        /// </summary>
        public static HttpListener Start(int p_port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}{1}", p_port, ServicePath));
            listener.Start();
            var thread = new System.Threading.Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch { return; }
                    Handle(context);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Handle(HttpListenerContext p_context)
        {
            var request = p_context.Request;
            string path = request.Url.AbsolutePath.Substring(ServicePath.Length);
            int slash = path.IndexOf('/');
            string operation = slash < 0 ? path : path.Substring(0, slash);
            string argument = slash < 0 ? "" : path.Substring(slash + 1);
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            Console.WriteLine("{0} {1} {2}", request.HttpMethod, path, body);

            try
            {
                switch (operation)
                {
                    case "CheckLicensing":
                    case "RevokeLicense":
                    case "AutoRevokeLicense":
                        Reply(p_context, new Dictionary<string, object> { { "messaggio", RefusalMessage } });
                        break;
                    case "GetExtraData":
                        Reply(p_context, new Dictionary<string, object> { { "Code", 1 }, { "Message", RefusalMessage } });
                        break;
                    case "InsertLog":
                    case "SaveApplicationLogin":
                        Reply(p_context, new Dictionary<string, object>());
                        break;
                    case "GetLastLicenseDevices":
                        // Nessuna licenza è mai attivata, quindi nessun dispositivo
                        Reply(p_context, new object[0]);
                        break;
                    case "CheckUpdates":
                        Reply(p_context, CheckUpdates(m_Serializer.Deserialize<Dictionary<string, object>>(body)));
                        break;
                    case "ReleasesData":
                        Reply(p_context, ReleasesData(m_Serializer.Deserialize<Dictionary<string, object>>(body)));
                        break;
                    case "GetReleaseById":
                        SendReleaseFile(p_context, argument);
                        break;
                    default:
                        NotFound(p_context);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore: {0}", ex.Message);
                p_context.Response.StatusCode = 500;
                p_context.Response.Close();
            }
        }

        static void Reply(HttpListenerContext p_context, object p_data)
        {
            Send(p_context, "application/json", Encoding.UTF8.GetBytes(m_Serializer.Serialize(p_data)));
        }

        static void Send(HttpListenerContext p_context, string p_contentType, byte[] p_bytes)
        {
            p_context.Response.ContentType = p_contentType;
            p_context.Response.ContentLength64 = p_bytes.Length;
            p_context.Response.OutputStream.Write(p_bytes, 0, p_bytes.Length);
            p_context.Response.Close();
        }

        static void NotFound(HttpListenerContext p_context)
        {
            p_context.Response.StatusCode = 404;
            p_context.Response.Close();
        }

        #region Releases

        static string ReleasesFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "releases"); }
        }

        static List<Dictionary<string, object>> Releases()
        {
            string json = File.ReadAllText(Path.Combine(ReleasesFolder, "releases.json"));
            return m_Serializer.Deserialize<List<Dictionary<string, object>>>(json);
        }

        static object CheckUpdates(Dictionary<string, object> p_request)
        {
            string appname = Convert.ToString(p_request["appname"]);
            decimal version = Convert.ToDecimal(p_request["version"], CultureInfo.InvariantCulture);
            var newest = Releases()
                .Where(r => string.Equals((string)r["AppName"], appname, StringComparison.OrdinalIgnoreCase)
                            && Convert.ToDecimal(r["Version"], CultureInfo.InvariantCulture) > version)
                .OrderByDescending(r => Convert.ToDecimal(r["Version"], CultureInfo.InvariantCulture))
                .FirstOrDefault();
            if (newest == null)
            {
                return new Dictionary<string, object> { { "NewVersion", false }, { "Message", "Nessun aggiornamento disponibile" } };
            }
            return new Dictionary<string, object> { { "NewVersion", true }, { "Url", newest["Url"] }, { "Notes", newest["Notes"] } };
        }

        static object ReleasesData(Dictionary<string, object> p_params)
        {
            var releases = Releases();
            int skip = p_params.ContainsKey("skip") ? Convert.ToInt32(p_params["skip"]) : 0;
            int take = p_params.ContainsKey("take") ? Convert.ToInt32(p_params["take"]) : 0;
            var rows = releases.Skip(skip);
            if (take > 0)
            {
                rows = rows.Take(take);
            }
            return new Dictionary<string, object> { { "Total", releases.Count }, { "Data", rows.ToList() } };
        }

        static void SendReleaseFile(HttpListenerContext p_context, string p_id)
        {
            var release = Releases().FirstOrDefault(r => Convert.ToString(r["Id"]) == p_id);
            if (release == null)
            {
                NotFound(p_context);
                return;
            }
            string fileName = (string)release["FileName"];
            p_context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");
            Send(p_context, "application/octet-stream", File.ReadAllBytes(Path.Combine(ReleasesFolder, fileName)));
        }

        #endregion
    }
}
