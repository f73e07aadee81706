using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Web.Script.Serialization;
using LicenseCheckerCommon.CommonClasses;
using System.Security.Cryptography;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Runtime.InteropServices;

namespace LicenseCheckerCommon
{
    [ComVisible(true)]
    [Guid("8cb1e335-9f28-4a1a-9d27-4e2dc43c04d9")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Common : ICommon
    {
        public bool UseNetworkInterface = false;

        #region Variables & Costructors 

        private const string Password_Salt = "PASSWORD_SALT_PLACEHOLDER";

        /// <summary>
        /// Licence response properties
        /// </summary>
        public LicenseResponse LicenseResponse { get; set; }
        /// <summary>
        /// Name of the Product
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Version of the Product
        /// </summary>
        public string ProductVersion { get; set; }
        /// <summary>
        /// Release
        /// </summary>
        public string Release { get; set; }
        /// <summary>
        /// Indicates whether the product works with sequential versions released
        /// </summary>
        public bool ProductWithReleases { get; set; }
        /// <summary>
        /// Enviroment data like server name and database name
        /// </summary>
        public string EnvironmentData { get; set; }
        /// <summary>
        /// username of the user logged. It is setted when the method login is called, and its value is that one passed as parameter
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// is the login ok? this value is setted after the login
        /// </summary>
        public bool loginOk = false;
        /// <summary>
        /// is the license cancelled? this value is setted after the login
        /// </summary>
        public bool Revoked = false;
        /// <summary>
        /// Is the login online or the login is made with stored data ?
        /// </summary>
        public bool Online = false;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Common()
        {
        }

        /// <summary>
        /// Constructor that lets force the use of TLS 1.1, 1.2 and 1.3
        /// </summary>
        public Common(bool forceTls = false)
        {
            if (forceTls)
            {
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolTypeExtensions.Tls13;
            }
        }

        #endregion Variables & Costructors 

        #region Common Method -------------------------------------------------
        public bool SetLogError(string p_Source, string p_Error)
        {
            return Log_Error(p_Source, p_Error);
        }
        #endregion Common Method -------------------------------------------------

        /// <summary>
        /// set a value TestVersion
        /// </summary>
        /// <param name="p_TestVersion"></param>
        /// <returns></returns>
        public bool SetTestVersion(bool a_TestVersion)
        {
            TestVersion = a_TestVersion;
            return (TestVersion);
        }


        public bool TestVersion = false;

        public string LogFilePath
        {
            get
            {
                if (!TestVersion)
                {
                    return string.Empty;
                }

                if (String.IsNullOrEmpty(m_LogFilePath))
                {
                    m_LogFilePath = Directory.GetCurrentDirectory() + @"\LC_log.log";
                }

                return m_LogFilePath;
            }
        }

        private RegistryUtil ru;
        private string m_LogFilePath;

        /// <summary>
        /// Registry Utility
        /// </summary>
        public RegistryUtil RU
        {
            get
            {
                ru = new RegistryUtil(ProductName, this);
                return ru;
            }
        }


        /// <summary>
        /// autologin method, read the stored data to perform a login of the user
        /// </summary>
        /// <returns>return true if data are been read correctly (if login occurred or not, it depends from the value of loginOk)</returns>
        public bool AutoLogin()
        {
            try
            {
                loginOk = false;


                if (!String.IsNullOrEmpty(RU.User) && !String.IsNullOrEmpty(RU.Password))
                {
                    UserName = RU.User;
                    switch (CheckLicenseOnline(RU.User, RU.Password))
                    {
                        case EsitoLC.Errore:
                            Online = false;
                            loginOk = CheckLicenseOnMachine();
                            break;

                        case EsitoLC.Positivo:
                            loginOk = true;
                            Online = true;
                            break;

                        case EsitoLC.Negativo:
                            loginOk = false;
                            Online = true;
                            break;

                        default:
                            break;
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                File.Delete(RU.CommonAppDataFilePath);
                Log_Error("AutoLogin", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Login method, perform a login of the user by means of data passed
        /// </summary>
        /// <param name="user">username</param>
        /// <param name="pwd">user's password in plain text format</param>
        /// <returns>Esito object, if login occurred then the esitoLC.loginOk property is equal to true, false otherwise</returns>
        public Esito Login(string user, string pwd)
        {
            Esito returnValue = new Esito();
            this.loginOk = false;
            String pwdhash = GetPasswordHash(pwd);
            returnValue.esitoLC = CheckLicenseOnline(user, pwdhash);
            this.UserName = user;
            switch (returnValue.esitoLC)
            {
                case EsitoLC.Errore:
                    this.Online = false;
                    loginOk = CheckLicenseOnMachine();
                    
                    if (!loginOk)
                    {
                        if (String.IsNullOrEmpty(LicenseResponse.messaggio))
                            returnValue.esitoLC = EsitoLC.Errore;
                        else
                        {
                            returnValue.esitoLC = EsitoLC.Negativo;
                            returnValue.messaggio = LicenseResponse.messaggio;
                        }
                    }

                    break;

                case EsitoLC.Positivo:
                    loginOk = true;
                    Online = true;
                    break;

                case EsitoLC.Negativo:
                    loginOk = false;
                    Online = true;
                    returnValue.messaggio = LicenseResponse.messaggio;
                    break;

                default:
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Build a rest client 
        /// </summary>        
        public RestClient GetWSClient(string p_method, HttpVerb p_verb)
        {
            RestClient client = new RestClient();
            client.EndPoint = String.Format(LicenseCheckerCommon.Properties.Settings.Default.WebServiceUrl + p_method);
            client.Method = p_verb;
            client.ContentType = "application/json";
            client.Username = LicenseCheckerCommon.Properties.Settings.Default.WebServiceUsername;
            client.Password = LicenseCheckerCommon.Properties.Settings.Default.WebServicePassword;
            return client;
        }



        /// <summary>
        /// call the method on server side and return the LicenseResponse object with all the answer from server
        /// </summary>
        /// <param name="p_input">Input parameters for check LC</param>
        /// <param name="p_method">method name on ther server</param>
        /// <returns>Licesne response</returns>
        LicenseResponse CallLicenseServer(InputPar p_input, string p_method)
        {
            var serializer = new JavaScriptSerializer();
            var client = GetWSClient(p_method, HttpVerb.POST);
            client.PostData = serializer.Serialize(p_input);
            var jsonResponse = client.MakeRequest();
            LicenseResponse v_response = new LicenseResponse();

            v_response = serializer.Deserialize<LicenseResponse>(jsonResponse);
            return v_response;
        }

        /// <summary>
        /// It calls the GetExtraData method with a post request
        /// </summary>
        /// <param name="p_user">username</param>
        /// <param name="p_pwdhash">pwd hashed</param>
        /// <returns>Esito del metodo</returns>
        public List<ExtraData> GetExtraDataList(string p_user, string p_pwdhash)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            List<ExtraData> extradata = new List<ExtraData>();

            Request_GetExtraData GetExtraDataPar = new Request_GetExtraData()
            {
                appname = ProductName,
                version = ProductVersion,
                release = Release,
                user = p_user,
                pwd = p_pwdhash,
            };

            var client = GetWSClient("GetExtraData", HttpVerb.POST);
            client.PostData = serializer.Serialize(GetExtraDataPar);
            var jsonResponse = client.MakeRequest();
            Response_GetExtraData response = serializer.Deserialize<Response_GetExtraData>(jsonResponse);

            if (response.Code != 0)
            {
                throw new Exception(response.Message);
            }
            else
            {
                foreach (var d in response.extraData)
                {
                    extradata.Add(new ExtraData() { Name = d.Name, Value = d.Value });
                }
            }

            return extradata;

        }

        /// <summary>
        /// It calls the GetExtraData method with a post request
        /// </summary>
        /// <param name="p_licenseId">license id</param>
        /// <returns>Esito del metodo</returns>
        public List<ExtraData> GetExtraDataList(int p_licenseId)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            List<ExtraData> extradata = new List<ExtraData>();

            Request_GetExtraData GetExtraDataPar = new Request_GetExtraData()
            {
                licenseID = p_licenseId,
            };

            var client = GetWSClient("GetExtraData", HttpVerb.POST);
            client.PostData = serializer.Serialize(GetExtraDataPar);
            var jsonResponse = client.MakeRequest();
            Response_GetExtraData response = serializer.Deserialize<Response_GetExtraData>(jsonResponse);

            if (response.Code != 0)
            {
                throw new Exception(response.Message);
            }
            else
            {
                foreach (var d in response.extraData)
                {
                    extradata.Add(new ExtraData() { Name = d.Name, Value = d.Value, ModuleName = d.ModuleName });
                }
            }

            return extradata;
        }

        /// <summary>
        /// Revoke the license of this user in this machine
        /// </summary>
        /// <returns>Esito LC</returns>
        public Esito RevokeLicense(bool p_autoRevoke)
        {
            Esito returnValue = new Esito();
            try
            {
                InputPar inputParameters = new InputPar();
                inputParameters.user = RU.User;
                inputParameters.pwd = RU.Password;
                inputParameters.devicedesc = System.Environment.MachineName;
                inputParameters.imei = RU.MachineGUID;
                inputParameters.appname = ProductName;
                inputParameters.version = ProductVersion;
                inputParameters.EnvironmentData = EnvironmentData;
                inputParameters.OSversion = string.Format("{0}.{1}.{2}.{3}",
                                                    Environment.OSVersion.Version.Major,
                                                    Environment.OSVersion.Version.Minor,
                                                    Environment.OSVersion.Version.Build,
                                                    Environment.OSVersion.Version.Revision);

                if (p_autoRevoke)
                {
                    LicenseResponse = CallLicenseServer(inputParameters, "AutoRevokeLicense");
                }
                else
                {
                    LicenseResponse = CallLicenseServer(inputParameters, "RevokeLicense");
                }

                if (LicenseResponse.messaggio == "RevokeLicense OK" || LicenseResponse.messaggio == "AutoRevokeLicense OK")
                {
                    returnValue.esitoLC = EsitoLC.Positivo;

                    if (!p_autoRevoke)
                        ClearLicenseRegistry();

                    return returnValue;
                }
                throw new Exception();
            }
            catch (Exception ex)
            {
                Log_Error("RevokeLicense", ex.Message);
                returnValue.esitoLC = EsitoLC.Errore;
                return returnValue;
            }
        }

        /// <summary>
        /// delete the informations stored in the registry
        /// </summary>
        public void ClearLicenseRegistry()
        {
            RU.ClearLicenseCommonAppData();
        }

        /// <summary>
        /// Login method, perform a login of the user by means of data passed
        /// </summary>
        /// <param name="user">username</param>
        /// <param name="pwd">user's password in cyphered text format</param>
        /// <returns>Esito object, if login occurred then the esitoLC.loginOk property is equal to true, false otherwise</returns>
        public EsitoLC CheckLicenseOnline(string user, string pwdhash)
        {
            try
            {
                InputPar inputParameters = new InputPar();
                inputParameters.user = user;
                inputParameters.pwd = pwdhash;
                inputParameters.devicedesc = System.Environment.MachineName;
                inputParameters.imei = RU.MachineGUID;
                inputParameters.appname = ProductName;
                inputParameters.version = ProductVersion;
                inputParameters.EnvironmentData = EnvironmentData;
                inputParameters.OSversion = string.Format("{0}.{1}.{2}.{3}",
                                                    Environment.OSVersion.Version.Major,
                                                    Environment.OSVersion.Version.Minor,
                                                    Environment.OSVersion.Version.Build,
                                                    Environment.OSVersion.Version.Revision);

                LicenseResponse = CallLicenseServer(inputParameters, "CheckLicensing");

                if (LicenseResponse.messaggio == "OK" && ConvertExpirationDate() > DateTime.Now)
                {
                    //Store data on registry ------------------------------------
                    RU.User = user;
                    RU.Password = pwdhash;
                    RU.DeviceName = LicenseResponse.devicename;
                    RU.ExpirationDate = ConvertExpirationDate();
                    RU.EnabledModules = LicenseResponse.EnabledModules;
                    RU.ExtraData = LicenseResponse.extraData;
                    RU.LicenseID = LicenseResponse.LicenseID;
                    RU.CreationDate = ConvertCreationDate();
                    RU.Seats = LicenseResponse.Seats;
                    RU.SeatsUsed = LicenseResponse.SeatsUsed;
                    RU.AgreementFileName = LicenseResponse.FileName;
                    RU.LicenseSerial = LicenseResponse.LicenseSerial;
                    RU.ControlType = LicenseResponse.LicenseControlTypeID.ToString();
                    return EsitoLC.Positivo;
                }
                else
                {
                    return EsitoLC.Negativo;
                }

            }
            catch (Exception ex)
            {
                Log_Error("CheckLicenseOnline", ex.Message);
                return EsitoLC.Errore;
            }
        }

        /// <summary>
        /// Check the validity of the license on the local machine (using registry data)
        /// </summary>
        /// <returns>the esito of the operation</returns>
        bool CheckLicenseOnMachine()
        {
            try
            {
                LicenseResponse = new LicenseResponse()
                {
                    CreationDate = RU.CreationDate.ToShortDateString(),
                    devicename = RU.DeviceName,
                    EnabledModules = RU.EnabledModules,
                    expirationDate = RU.ExpirationDate.ToShortDateString(),
                    extraData = RU.ExtraData,
                    FileName = RU.AgreementFileName,
                    LicenseID = RU.LicenseID,
                    Seats = RU.Seats,
                    SeatsUsed = RU.SeatsUsed,
                    LicenseSerial = RU.LicenseSerial,
                    LicenseControlTypeID = Convert.ToInt32(RU.ControlType)
                };

                bool checkmacaddress = RU.CheckMACInterface(RU.MachineGUID);
                if (!checkmacaddress)
                {
                    return false;
                }
                return RU.ExpirationDate >= DateTime.Now;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get the Hash of the specified password
        /// </summary>
        /// <param name="password">String containing the pwd in plain text</param>
        /// <returns>String containing the password hash</returns>
        public string GetPasswordHash(string password)
        {
            String password_with_salt = password.Equals(String.Empty) ? String.Empty :  Password_Salt + password;
            SHA1CryptoServiceProvider sha__instance = new SHA1CryptoServiceProvider();;
            string hash = string.Empty;
            var _pwd = System.Text.Encoding.UTF8.GetBytes(password_with_salt);
            return BitConverter.ToString(sha__instance.ComputeHash(_pwd)).Replace("-", string.Empty).ToLower();            
        }
        /// <summary>
        /// It converts the expiration date
        /// </summary>
        /// <returns>return DateTime value</returns>
        public DateTime ConvertExpirationDate()
        {
            if (LicenseResponse.expirationDate == null) return DateTime.MaxValue;

            DateTime expdate = DateTime.MinValue;
            return DateTime.ParseExact(LicenseResponse.expirationDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// It converts the creation date
        /// </summary>
        /// <returns>return DateTime value</returns>
        DateTime ConvertCreationDate()
        {
            if (LicenseResponse.CreationDate == null) return DateTime.MinValue;

            return DateTime.ParseExact(LicenseResponse.CreationDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Box the LicenseResponse results into a COM_LicenseResponse
        /// </summary>
        /// <returns></returns>
        public COM_LicenseResponse GetLicenseResponse()
        {
            var _response = new COM_LicenseResponse();
            _response.LicenseID = LicenseResponse.LicenseID;
            _response.DeviceName = LicenseResponse.devicename;
            _response.CreationDate = LicenseResponse.CreationDate;
            _response.ExpirationDate = LicenseResponse.expirationDate;
            _response.Messaggio = LicenseResponse.messaggio;
            _response.FileName = LicenseResponse.FileName;
            _response.Seats = LicenseResponse.Seats;
            _response.SeatsUsed = LicenseResponse.SeatsUsed;
            _response.LicenseSerial = LicenseResponse.LicenseSerial;

            _response.ExtraData = new ExtraData[0];
            _response.EnabledModules = new EnabledModule[0];

            if (LicenseResponse.extraData != null)
            {
                List<ExtraData> _ExtraData = new List<ExtraData>();
                foreach (var data in LicenseResponse.extraData)
                {
                    _ExtraData.Add(new ExtraData()
                    {
                        Name = data.Name,
                        Value = data.Value
                    });
                }
                _response.ExtraData = _ExtraData.ToArray();
            }

            if (LicenseResponse.EnabledModules != null)
            {
                List<EnabledModule> _EnabledModules = new List<EnabledModule>();
                foreach (var data in LicenseResponse.EnabledModules)
                {
                    bool moduleIsExpired = false;
                    if (data.ExpirationDate != null)
                    {
                        DateTime enabledModuleExpiration = DateTime.MinValue;
                        moduleIsExpired = DateTime.ParseExact(data.ExpirationDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) < DateTime.Now; ;
                    }

                    _EnabledModules.Add(new EnabledModule()
                    {
                        ModuleID = data.ModuleID,
                        ModuleName = data.ModuleName,
                        ExpirationDate = data.ExpirationDate,
                        IsExpired = moduleIsExpired,
                        Type = data.Type,
                        Position = data.Position
                    });
                }
                _response.EnabledModules = _EnabledModules.ToArray();
            }
            return _response;
        }

        /// <summary>
        /// Log of the errors, if path is empty then write nothing
        /// </summary>
        /// <param name="p_source_method">method that throws the error</param>
        /// <param name="p_error">error</param>
        public bool Log_Error(string p_Source, string p_Error)
        {
            string log_str = string.Format(
                @"{0} - {1} {2}{3}",
                        DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                        p_Source,
                        String.IsNullOrEmpty(p_Error) ? "" : " : " + p_Error,
                        Environment.NewLine);

            if (string.IsNullOrEmpty(this.LogFilePath))
            {
                return (true);
            }

            try
            {
                File.AppendAllText(this.LogFilePath, log_str);
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Check the validity of the security certificate
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="certification">certificate</param>
        /// <param name="chain">chain</param>
        /// <param name="sslPolicyErrors">possibile errors on SSL policy</param>
        /// <returns></returns>
        public bool CheckCertificate(object sender,
                                     X509Certificate certification,
                                     X509Chain chain,
                                     SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                return (false);
            }

            if( certification.Issuer.ToLower().IndexOf("comodo") == -1 ||
                certification.Subject.ToLower().IndexOf("*.licenseserver.example") == -1)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Return the encrypted file content
        /// </summary>
        /// <param name="p_FileProperties">file properties</param>
        /// <returns>file content encrypted</returns>
        public string GetLCFileContent(LCFileProperties p_FileProperties)
        {
            StringBuilder _Content = new StringBuilder();
            string sEncryptionKey = "";
            string sEncryptedText = "";

            if (p_FileProperties.MachineGUID.Contains("_"))
            {
                sEncryptionKey = p_FileProperties.MachineGUID.Split('_')[0];
            }
            else
            {
                sEncryptionKey = p_FileProperties.MachineGUID;
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.MachineGUID, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("MG{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.Username, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("US{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.Password, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("PS{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<DateTime>(p_FileProperties.ExpirationDate, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("ED{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<CommonClasses.EnabledModule[]>(p_FileProperties.EnabledModules, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("EM{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<CommonClasses.ExtraData[]>(p_FileProperties.ExtraData, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("EX{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.LicenseID, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("LC{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<DateTime?>(p_FileProperties.CreationDate, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("CD{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.Seats, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("ST{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.SeatsUsed, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("SU{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.AgreementFileName, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("AF{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            sEncryptedText = RU.GetEncryptedText<string>(p_FileProperties.LicenseSerial, sEncryptionKey);
            if (!string.IsNullOrEmpty(sEncryptedText))
            {
                _Content.AppendFormat("LS{0}{1}\r\n", RU.KeyValueSeparator, sEncryptedText);
            }

            return _Content.ToString();
        }


        /// <summary>
        /// It calls the CheckUpdates with a post request and the current appname + version
        /// </summary>
        public CheckUpdatesDetail CheckUpdates()
        {
            CheckUpdatesDetail returnValue = new CheckUpdatesDetail();
            CheckUpdated_Request pars = new CheckUpdated_Request();

            pars.appname = ProductName;

            float v;

            if (!float.TryParse(ProductVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            {
                returnValue.Esito = false;
                Log_Error("CheckUpdates", string.Format("versione {0} non valida", ProductVersion));
                return returnValue;
            }

            try
            {
                pars.version = v;

                RestClient client = new RestClient();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                client.EndPoint = String.Format(LicenseCheckerCommon.Properties.Settings.Default.WebServiceUrl + "{0}", "CheckUpdates");
                client.Method = HttpVerb.POST;
                client.ContentType = "application/json";
                client.PostData = serializer.Serialize(pars);
                client.Username = LicenseCheckerCommon.Properties.Settings.Default.WebServiceUsername;
                client.Password = LicenseCheckerCommon.Properties.Settings.Default.WebServicePassword;

                client.MakeRequest();
                returnValue = client.getDeserializedData<CheckUpdatesDetail>();
                returnValue.Esito = true;
            }
            catch (Exception ex)
            {
                returnValue.Esito = false;
                Log_Error("CheckUpdates", ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Save data about application login attempt
        /// </summary>
        /// <param name="p_req"></param>
        public void SaveApplicationLogin(SaveApplicationLogin_Req p_req)
        {
            var client = GetWSClient("SaveApplicationLogin", HttpVerb.POST);
            client.MakeRequest(p_req);
        }

        /// <summary>
        /// Sets UseNetworkInterface property.
        /// </summary>
        /// <param name="p_use"></param>
        public void SetUseNetworkInterface(bool p_use)
        {
            this.UseNetworkInterface = p_use;
        }

        /// <summary>
        /// Sends a log entry with a custom message to the license server
        /// </summary>
        public void InsertLog(string p_customMessage)
        {
            InputPar inputParameters = new InputPar();
            inputParameters.user = RU.User;
            inputParameters.pwd = RU.Password;
            inputParameters.devicedesc = System.Environment.MachineName;
            inputParameters.imei = RU.MachineGUID;
            inputParameters.appname = ProductName;
            inputParameters.version = ProductVersion;
            inputParameters.EnvironmentData = EnvironmentData;
            inputParameters.customMessage = p_customMessage;
            inputParameters.OSversion = string.Format("{0}.{1}.{2}.{3}",
                                                Environment.OSVersion.Version.Major,
                                                Environment.OSVersion.Version.Minor,
                                                Environment.OSVersion.Version.Build,
                                                Environment.OSVersion.Version.Revision);

            CallLicenseServer(inputParameters, "InsertLog");           
        }

        /// <summary>
        /// Indica se la licenza supporta l'accesso in contemporanea di più utenti
        /// </summary>
        /// <returns></returns>
        public bool ControlloMultiUtente()
        {
            return RU.ControlType == "2";
        }

        
        /// <summary>
        /// Metodo da chiamare quando l'applicazione viene chiusa per revocare la licenza della sessione, solo se la licenza dispone di controllo multiutente
        /// </summary>
        public void ApplicationExit()
        {
            if (ControlloMultiUtente())
            {
                RevokeLicense(true);
            }
        }

        /// <summary>
        /// Ritorna la lista dei PC in cui è stata attivata la licenza con gli id in input per 
        /// controllare le postazioni che non si sono potute revocare per problemi di connessione
        /// </summary>
        /// <param name="p_licenceIds">id delle licenze con virgola come delimitatore</param>
        /// <returns></returns>
        public List<GetLicenseDevices_Res> GetLicenseDevices(string p_licenceIds)
        {
            var client = GetWSClient("GetLastLicenseDevices/" + p_licenceIds, HttpVerb.GET);
            string jsonResponse = client.MakeRequest();
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<List<GetLicenseDevices_Res>>(jsonResponse);
        }

        /// <summary>
        /// Chiama l'api rest con il metodo Release per fare l'update dei release data
        /// </summary>
        /// <param name="p_paramsJson">Parametri in formato json</param>
        /// <returns></returns>
        public LC_BaseQueryRespApiModel GetReleaseData(string p_paramsJson)
        {
            var client = GetWSClient("ReleasesData", HttpVerb.POST);
            client.ContentType = null;
            client.PostData = p_paramsJson;
            string jsonResponse = client.MakeRequest();
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<LC_BaseQueryRespApiModel>(jsonResponse);
        }

        /// <summary>
        /// Configura l'autenticazione per il webservide
        /// </summary>
        /// <returns></returns>
        public string GetAuthorizationHeader()
        {
            var authString = $"{Properties.Settings.Default.WebServiceUsername}:{Properties.Settings.Default.WebServicePassword}";
            var authStringBytes = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(authString));
            return $"Basic {authStringBytes}";
        }

        /// <summary>
        /// Ottiene il file della release da scaricare
        /// </summary>
        /// <param name="p_releaseID"></param>
        /// <returns></returns>
        public GetReleaseFile_Res GetReleaseFile(int p_releaseID)
        {
            var url = $"{Properties.Settings.Default.WebServiceUrl}GetReleaseById/{p_releaseID}";            
            var webClient = new System.Net.WebClient();
            webClient.Headers.Add("Authorization", GetAuthorizationHeader());
            var content = webClient.DownloadData(url);
            var fileDetails = new System.Net.Mime.ContentDisposition(webClient.ResponseHeaders["Content-Disposition"]);
            return new GetReleaseFile_Res() { FileContent = content, FileName = fileDetails.FileName };
        }
    }



    #region Pubblic Class --------------------------------------------------------



    /// <summary>
    /// class che contiene l'esito del controllo di una nuova versione
    /// </summary>
    [ComVisible(true)]
    [Guid("7acea699-57ca-4391-95e3-fbaecbb3357d")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CheckUpdatesDetail : ICheckUpdatesDetail
    {
        /// <summary>
        /// indica se la chiamata a CheckUpdates è andata a buon fine oppure no
        /// </summary>
        public bool Esito { get; set; }
        /// <summary>
        /// indica se è presente la release data della app name e versione , mandata sul server
        /// </summary>
        public bool NewVersion { get; set; }
        /// <summary>
        /// messaggio
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// url del nuovo aggiornamento
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// note del rilascio
        /// </summary>
        public string Notes { get; set; }
    }

    /// <summary>
    /// parametri di input per l'API saveapplicationlogin
    /// </summary>
    public class SaveApplicationLogin_Req
    {
        /// <summary>
        /// id della licenza
        /// </summary>
        public int LicenseId;
        /// <summary>
        /// data
        /// </summary>
        public String Date;
        /// <summary>
        /// Versione completa della applicazione
        /// </summary>
        public String Release;
        /// <summary>
        /// url dove è integrato il client
        /// </summary>
        public String LoginPageUrl;
        /// <summary>
        /// indirizzo ip della richiesta
        /// </summary>
        public string RequestIp;
        /// <summary>
        /// nome utente
        /// </summary>
        public string Username;
        /// <summary>
        /// data di creazione della applicazione
        /// </summary>
        public string ApplicationBuildDate;
    }
    #endregion Pubblic Class    
}
