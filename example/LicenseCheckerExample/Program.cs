// Example host program: does what a program that uses the licence client does, and no more.
using System;
using Microsoft.Win32;
using LicenseCheckerClientNET;

namespace LicenseCheckerExample
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string product = args.Length > 0 ? args[0] : "Prodotto";
            string version = args.Length > 1 ? args[1] : "1.0";
            string environment = args.Length > 2 ? args[2] : "Server: localhost; Database: demo";

            EnsureMachineGuid();

            var login = new wfrm_login();
            var common = login.openLoginForm(product, version, environment);
            Console.WriteLine("loginOk: {0}", common.loginOk);
            Console.WriteLine("LicenseID: {0}", common.LicenseResponse.LicenseID);

            if (common.loginOk && login.info(product, version, environment))
            {
                Console.WriteLine("isrevoked: {0}", login.isrevoked());
            }

            login.ApplicationExit();
        }

        /// <summary>
        /// Windows sets the machine GUID at install; Mono's registry starts empty, so the host sets it once
        /// </summary>
        static void EnsureMachineGuid()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Cryptography"))
            {
                if (key.GetValue("MachineGuid") == null)
                {
                    key.SetValue("MachineGuid", Guid.NewGuid().ToString());
                }
            }
        }
    }
}
