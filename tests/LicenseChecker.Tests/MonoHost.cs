using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Net;
using LicenseCheckerCommon;
using Microsoft.Win32;
using Xunit;

namespace LicenseChecker.Tests
{
    /// <summary>
    /// Does the host's part for the test run: a machine GUID in a registry and an AppData folder of the
    /// run's own (Mono's registry starts empty), and the licence server's stand-in on a port of the
    /// tests' own, which the WebServiceUrl setting points at. Every test class shares it, so the tests
    /// run one at a time.
    /// </summary>
    public sealed class MonoHost : IDisposable
    {
        public const int Port = 18733;

        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "LicenseCheckerTests-" + Guid.NewGuid().ToString("N"));
        readonly TextWriter m_Console = Console.Out;
        readonly StringWriter m_ServerOutput = new StringWriter();
        HttpListener m_Server;

        public string MachineGuid { get; } = Guid.NewGuid().ToString();

        public string Folder => m_Folder;

        public MonoHost()
        {
            Directory.CreateDirectory(Path.Combine(m_Folder, "config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(m_Folder, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_Folder, "config"));
            // a desktop folder of the run's own, where Mono's file dialog opens
            Directory.CreateDirectory(Path.Combine(m_Folder, "Desktop"));
            File.WriteAllText(Path.Combine(m_Folder, "config", "user-dirs.dirs"), "XDG_DESKTOP_DIR=\"" + Path.Combine(m_Folder, "Desktop") + "\"\n");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Cryptography"))
            {
                key.SetValue("MachineGuid", MachineGuid);
            }
            // a host program names the URL in its App.config; under the test runner Mono's settings
            // provider finds no entry assembly to read a config from, so the host sets it
            var settings = (ApplicationSettingsBase)typeof(Common).Assembly.GetType("LicenseCheckerCommon.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["WebServiceUrl"] = "http://127.0.0.1:" + Port + LicenseServer.Program.ServicePath;
            Console.SetOut(TextWriter.Synchronized(m_ServerOutput));
            StartServer();
        }

        public void StartServer()
        {
            m_Server = LicenseServer.Program.Start(Port);
        }

        public void StopServer()
        {
            m_Server.Close();
        }

        /// <summary>
        /// The lines the stand-in printed since the last call, one a request
        /// </summary>
        public List<string> TakeServerLines()
        {
            // the stand-in prints a request before it answers, and every call here waits for its answer
            var sb = m_ServerOutput.GetStringBuilder();
            var lines = sb.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
            sb.Clear();
            return lines;
        }

        public void Dispose()
        {
            StopServer();
            Console.SetOut(m_Console);
            try { Directory.Delete(m_Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Mono host")]
    public class MonoHostCollection : ICollectionFixture<MonoHost>
    {
    }
}
