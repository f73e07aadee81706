using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Web.Script.Serialization;
using LicenseCheckerCommon.CommonClasses;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace LicenseCheckerCommon.CommonClasses
{
    public class LicenseResponse
    {
        public string user;
        public string messaggio;
        public string expirationDate;
        public string devicename;
        public string LicenseID;
        public string Seats;
        public string SeatsUsed;
        public string CuncurrentUserLimit;
        public string CreationDate;
        public string FileName;
        public string LicenseSerial;
        public bool UpdateAvailable;
        public bool UpdateRequired;
        public int LicenseUpdateTypeID;
        public int LicenseControlTypeID;
        public ExtraData[] extraData;
        public EnabledModule[] EnabledModules;
        public Maintenance[] NextMaintenance;

    }

    public class InputPar
    {
        public string user;
        public string pwd;
        public string devicedesc;
        public string imei;
        public string appname;
        public string version;
        public string OSversion;
        public string devicename;
        public string EnvironmentData;
        public string customMessage;

        public bool isValid()
        {
            if (string.IsNullOrEmpty(user) ||
                string.IsNullOrEmpty(pwd) ||
                string.IsNullOrEmpty(devicedesc) ||
                string.IsNullOrEmpty(imei) ||
                string.IsNullOrEmpty(appname) ||
                string.IsNullOrEmpty(version) ||
                string.IsNullOrEmpty(OSversion)
               )
                return false;
            else

                return true;

        }
    }

    public class EnabledModule
    {
        public string ModuleID;
        public string ModuleName;
        public string ExpirationDate;
        public string Type;
        public int Position;

    }

    public class ExtraData
    {
        public string Name;
        public string Value;
        public string ModuleName;

    }

    public class Request_GetExtraData
    {
        public string appname;
        public string version;
        public string release;
        public string user;
        public string pwd;
        public int? licenseID;
    }
    public class Response_GetExtraData : Common_ResponseLC
    {
        public List<ExtraData> extraData;
    }

    public class Common_ResponseLC
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    public class LCFileProperties
    {
        public string MachineGUID;
        public string Username;
        public string Password;
        public ExtraData[] ExtraData;

        public EnabledModule[] EnabledModules;
        public DateTime ExpirationDate;
        public string LicenseID;
        public DateTime? CreationDate;
        public string Seats;
        public string SeatsUsed;
        public string AgreementFileName;
        public string LicenseSerial;
    }



    public class CheckUpdated_Request
    {
        public string appname;
        public float version;
    }

    public class CheckUpdatesDetail
    {
        public bool Esito;
        public bool NewVersion;
        public string Message;
        public string Url;
        public string Notes;
    }

}

namespace LicenseCheckerCommon
{

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum EsitoLC
    {
        Negativo,
        Positivo,
        Errore
    }

}

#region Custom Properties
namespace LicenseCheckerCommon.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCode()]
        [DefaultSettingValueAttribute("Software\\IeS\\")]
        public string RegistryKeyPrefix
        {
            get
            {
                return ((string)(this["RegistryKeyPrefix"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCode()]
        [DefaultSettingValueAttribute("IeS\\LC\\")]
        public string LicenseDataFilePath {
            get
            {
                return ((string)(this["LicenseDataFilePath"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCode()]
        [DefaultSettingValueAttribute("LC.licx")]
        public string LicenseDataFileName
        {
            get
            {
                return ((string)(this["LicenseDataFileName"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://ws.licensing.example/LicenseCheckerServer/LicenseChecker.svc/restssl/")]
        public string WebServiceUrl
        {
            get
            {
                return ((string)(this["WebServiceUrl"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("LicenseChecker")]
        public string WebServiceUsername
        {
            get
            {
                return ((string)(this["WebServiceUsername"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YOUR_WEBSERVICE_PASSWORD")]
        public string WebServicePassword
        {
            get
            {
                return ((string)(this["WebServicePassword"]));
            }
        }
    }
}
#endregion
