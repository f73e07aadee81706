/*
 * Stores one product's license properties as tab-separated key/value lines in a file under the
 * user's application data folder. Each value is serialized to JSON, encrypted with Rijndael in CBC
 * mode and Base64 encoded. Getters go through GetValue, GetFromCommonAppData, DecryptText and
 * Deserialize, while setters go through SetValue, Serialize, EncryptText and SetToCommonAppData,
 * which rewrites the whole file. The key comes from the registry MachineGuid, with an MD5 hash of
 * the first active network interface Id appended when the Common instance's UseNetworkInterface
 * flag is set. File and crypto failures are logged through Common.Log_Error and return null or
 * empty results instead of throwing.
 */
using LicenseCheckerCommon.CommonClasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using System.Net.NetworkInformation;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// An instance is tied to one product name, which chooses both the data file folder and the
    /// registry key read for the agreement path.
    /// </summary>
    public class RegistryUtil
    {
        /// <summary>
        /// Filled on the first read of AgreementFilePath, and a null or empty result is looked up
        /// again on the next read.
        /// </summary>
        private string agreementFilePath;
        /// <summary>
        /// Holds the cached value for MSMachineGUID, and an empty value makes the next read query
        /// the registry again.
        /// </summary>
        public string msmachineGUID;
        private string m_ProductName;
        private Common m_Common;

        #region FILE PROPERTIES

        /// <summary>
        /// Each property maps to a two-letter key in the data file, and a missing key reads as
        /// default(T), which is null for strings and DateTime.MinValue for dates.
        /// </summary>
        public string User
        {
            get { return GetValue<string>("US"); }
            // Assigning null writes nothing, so any earlier stored value stays in place.
            set { SetValue<string>("US", value); }
        }

        public string Password
        {
            get { return GetValue<string>("PS"); }
            set { SetValue<string>("PS", value); }
        }

        public string DeviceName
        {
            get { return GetValue<string>("DN"); }
            set { SetValue<string>("DN", value); }
        }

        public DateTime ExpirationDate
        {
            get { return GetValue<DateTime>("ED"); }
            set { SetValue<DateTime>("ED", value); }
        }

        public DateTime CreationDate
        {
            get { return GetValue<DateTime>("CD"); }
            set { SetValue<DateTime>("CD", value); }
        }

        public string LicenseID
        {
            get { return GetValue<string>("LC"); }
            set { SetValue<string>("LC", value); }
        }

        public string Seats
        {
            get { return GetValue<string>("ST"); }
            set { SetValue<string>("ST", value); }
        }

        public string SeatsUsed
        {
            get { return GetValue<string>("SU"); }
            set { SetValue<string>("SU", value); }
        }

        public string AgreementFileName
        {
            get { return GetValue<string>("AF"); }
            set { SetValue<string>("AF", value); }
        }

        public string LicenseSerial
        {
            get { return GetValue<string>("LS"); }
            set { SetValue<string>("LS", value); }
        }

        public string ControlType
        {
            get { return GetValue<string>("CT"); }
            set { SetValue<string>("CT", value); }
        }

        /// <summary>
        /// Stored as a List for the JSON round trip and turned back into an array here.
        /// </summary>
        public LicenseCheckerCommon.CommonClasses.EnabledModule[] EnabledModules
        {
            get
            {
                var result = GetValue<List<LicenseCheckerCommon.CommonClasses.EnabledModule>>("EM");
                if (result != null)
                    return result.ToArray();
                else
                    return null;
            }
            // Assigning null throws ArgumentNullException from the List constructor.
            set { SetValue("EM", new List<LicenseCheckerCommon.CommonClasses.EnabledModule>(value)); }
        }

        public LicenseCheckerCommon.CommonClasses.ExtraData[] ExtraData
        {
            get
            {
                var result = GetValue<List<LicenseCheckerCommon.CommonClasses.ExtraData>>("EX");
                if (result != null)
                    return result.ToArray();
                else
                    return null;
            }
            set { SetValue("EX", new List<LicenseCheckerCommon.CommonClasses.ExtraData>(value)); }
        }

        public string AgreementFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(agreementFilePath))
                {
                    agreementFilePath = GetAgreementFilePath();
                }
                return agreementFilePath;
            }
        }

        public string MSMachineGUID
        {
            get
            {
                if (string.IsNullOrEmpty(msmachineGUID))
                {
                    msmachineGUID = GetMSMachineGuid();
                }
                return msmachineGUID;
            }
        }
        
        /// <summary>
        /// Returns the stored machine identifier, and creates and stores it from GetMachineGuid
        /// when it is absent. With UseNetworkInterface set, a stored value that no longer equals
        /// MSMachineGUID plus the current interface hash is replaced, so a change in the first
        /// active interface rewrites it.
        /// </summary>
        public string MachineGUID
        {
            get
            {
                var res = GetValue<string>("MG");
                if (string.IsNullOrEmpty(res))
                {
                    res = GetMachineGuid();
                    SetValue<string>("MG", res);
                }
                else
                {
                    if (m_Common.UseNetworkInterface)
                    {
                        if (!CheckMACInterface(res))
                        {
                            res = GetMachineGuid();
                            SetValue<string>("MG", res);
                        }
                    }
                    else
                    {
                        // Without the interface check the stored value is returned unchanged, even
                        // if the registry MachineGuid has changed since.
                        return res;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Returns false if building the current identifier throws.
        /// </summary>
        public bool CheckMACInterface(string p_CurrentGUID)
        {
            try
            {
                return p_CurrentGUID == GetMachineGuidString();
            }
            catch
            {
                return false;
            }
        }

        public string GetMachineGuidString()
        {
            try
            {
                if (m_Common.UseNetworkInterface)
                {
                    // Only the first interface that is up, in enumeration order, is used, so
                    // adding or reordering adapters can change the result.
                    var interfaces = NetworkInterface.GetAllNetworkInterfaces().Where(nic => nic.OperationalStatus == OperationalStatus.Up).ToArray();
                    if (interfaces.Length == 0)
                    {
                        return MSMachineGUID;
                    }
                    return string.Format("{0}_{1}", MSMachineGUID, GetHashString(interfaces[0].Id));
                }
                else
                {
                    return MSMachineGUID;
                }
            }
            catch
            {
                return "";
            }
        }
        private string KeyPrefix
        {
            get
            {
                // The configured prefix, then LC\, then the product name, opened under the current
                // user hive.
                return Properties.Settings.Default.RegistryKeyPrefix + "LC\\" + m_ProductName;
            }
        }

        //USED TO SEPARATE VALUES ON REGISTRY FIELD
        public string KeyValueSeparator
        {
            // Lookups match the key plus a tab at the start of a line, so a key that is a prefix
            // of another key cannot match the wrong line.
            get { return "\t"; }
        }

        public string CommonAppDataPath
        {
            // The roaming ApplicationData folder, the configured relative path and the product
            // name, with a trailing backslash so CommonAppDataFilePath can append the file name
            // directly.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Properties.Settings.Default.LicenseDataFilePath + m_ProductName + "\\"; }
        }

        public string CommonAppDataFilePath
        {
            get { return CommonAppDataPath + Properties.Settings.Default.LicenseDataFileName; }
        }

        #endregion

        public RegistryUtil(string p_ProductName, Common p_Common)
        {
            m_ProductName = p_ProductName;
            m_Common = p_Common;
        }

        /// <summary>
        /// Marked obsolete with error set to true, so any call to it is rejected at build time.
        /// </summary>
        [Obsolete("ClearLicenseRegistry is deprecated, please use ClearLicenseCommonAppData instead.", true)]
        public void ClearLicenseRegistry()
        {
            Registry.CurrentUser.DeleteSubKey(KeyPrefix, false);
        }

        /// <summary>
        /// Removes every stored property at once by deleting the file, and a missing file is not an
        /// error.
        /// </summary>
        public void ClearLicenseCommonAppData()
        {
            if (File.Exists(CommonAppDataFilePath))
            {
                File.Delete(CommonAppDataFilePath);
            }
        }

        #region Registry & JSON UTILITIES

        /// <summary>
        /// A missing key returns default(T) without decrypting, and otherwise the stored Base64
        /// text is decrypted and then parsed as JSON.
        /// </summary>
        private T GetValue<T>(string key)
        {
            string data = GetFromCommonAppData(key);
            if (string.IsNullOrEmpty(data))
            {
                return default(T);
            }
            data = DecryptText(data);
            return Deserialize<T>(data);
        }

        /// <summary>
        /// Null objects and empty serializations are skipped without touching the file. EncryptText
        /// gets a null password, so the key comes from MSMachineGUID.
        /// </summary>
        private void SetValue<T>(string key, T obj)
        {
            string data = string.Empty;
            if (obj != null) {
                data = Serialize<T>(obj);
            }
            if (!string.IsNullOrEmpty(data))
            {
                data = EncryptText(data, null);
                SetToCommonAppData(key, data);
            }
        }

        /// <summary>
        /// Encrypts the way SetValue does but returns the Base64 text instead of storing it, and
        /// returns an empty string when obj is null or encryption fails.
        /// </summary>
        public string GetEncryptedText<T>(T obj)
        {
            string data = string.Empty;
            if (obj != null)
            {
                data = Serialize<T>(obj);
            }
            if (!string.IsNullOrEmpty(data))
            {
                return EncryptText(data, null);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as the one-argument overload but with an explicit password, where null or empty
        /// falls back to MSMachineGUID inside EncryptText.
        /// </summary>
        public string GetEncryptedText<T>(T obj, string p_psw)
        {
            string data = string.Empty;
            if (obj != null)
            {
                data = Serialize<T>(obj);
            }
            if (!string.IsNullOrEmpty(data))
            {
                return EncryptText(data, p_psw);
            }
            return string.Empty;
        } 

        private string Serialize<T>(T obj)
        {
            // The runtime type of obj chooses the contract, so a subclass is written with its own
            // members.
            var serializer = new DataContractJsonSerializer(obj.GetType());
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return Encoding.Default.GetString(ms.ToArray());
            }
        }

        public T Deserialize<T>(string json)
        {
            // A first instance is made only to supply the type for the serializer. string has no
            // parameterless constructor, so "" gives typeof(string), and any other T must be a
            // value type or have a public parameterless constructor.
            var obj = typeof(T) == typeof(string) ? (T)(object)"" : Activator.CreateInstance<T>();
            using (var ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                obj = (T)new DataContractJsonSerializer(obj.GetType()).ReadObject(ms);
                return obj;
            }
        }

        /// <summary>
        /// Returns the text after key plus tab on the first matching line, or null when the folder,
        /// file or key is missing or the read fails. Example: line "LC\tabc" with key "LC" gives
        /// "abc", because key.Length + 1 characters are removed.
        /// </summary>
        private string GetFromCommonAppData(string key)
        {
            string result = null;
            try
            {
                if (!Directory.Exists(CommonAppDataPath))
                {
                    return null;
                }
                if (!File.Exists(CommonAppDataFilePath))
                {
                    return null;
                }

                foreach (var line in File.ReadAllLines(CommonAppDataFilePath))
                {
                    if (line.StartsWith(key + KeyValueSeparator))
                    {
                        result = line.Remove(0, key.Length + 1);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Common.Log_Error("GetFromCommonAppData", string.Format("key:{0} error: {1}", key, ex.Message));
            }

            return result;
        }
        /// <summary>
        /// Same lookup as GetFromCommonAppData but on a caller-supplied path, and the value comes
        /// back still encrypted.
        /// </summary>
        public string GetFromLCFile(string filePath,string key)
        {
            string result = null;
            try
            {
                if (!File.Exists(filePath))
                {
                    return null;
                }

                foreach (var line in File.ReadAllLines(filePath))
                {
                    if (line.StartsWith(key + KeyValueSeparator))
                    {
                        result = line.Remove(0, key.Length + 1);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Common.Log_Error("GetFromLCFile", string.Format("key:{0} error: {1}", key, ex.Message));
            }

            return result;
        }

        /// <summary>
        /// Creates the folder and an empty file if needed, then rewrites the whole file with this
        /// key's line at the end.
        /// </summary>
        private void SetToCommonAppData(string key, string value)
        {
            try
            {
                if (!Directory.Exists(CommonAppDataPath))
                {
                    Directory.CreateDirectory(CommonAppDataPath);
                }
                if (!File.Exists(CommonAppDataFilePath))
                {
                    // Close releases the handle from File.Create so that ReadAllLines can open the
                    // file right after.
                    File.Create(CommonAppDataFilePath).Close();
                }

                var fileLines = File.ReadAllLines(CommonAppDataFilePath);

                if (fileLines.Length == 0)
                {
                    fileLines = new string[] { key + KeyValueSeparator + value };
                }
                else
                {
                    int IndexFound = -1;
                    for (int i = 0; i < fileLines.Length; i++)
                    {
                        if (fileLines[i].StartsWith(key + KeyValueSeparator))
                        {
                            IndexFound = i;
                            break;
                        }
                    }

                    if (IndexFound != -1)
                    {
                        // Drops every line equal to the matched one, and because the new line is
                        // appended, an updated key moves to the end of the file.
                        fileLines = fileLines.Where(w => w != fileLines[IndexFound]).ToArray();
                    }

                    var tmpListLines = new List<string>(fileLines);
                    tmpListLines.Add(key + KeyValueSeparator + value);

                    fileLines = tmpListLines.ToArray();
                    
                }
                // The whole file is written in one call, and failures are logged with the key and
                // encrypted value but not rethrown.
                File.WriteAllLines(CommonAppDataFilePath, fileLines);
            }
            catch (Exception ex)
            {
                m_Common.Log_Error("SetToCommonAppData", string.Format("key:{0}, value:{1}, error: {2}", key, value, ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// Encrypts p_input with Rijndael in CBC mode and PKCS7 padding and returns Base64, or an
        /// empty string on any failure. Key and IV are the same UTF-8 bytes of the password cut to
        /// its first 16 characters or left-padded with '0', so "abc" becomes "0000000000000abc".
        /// </summary>
        public string EncryptText(string p_input, string p_psw)
        {
            try
            {
                // If MSMachineGUID is null too, p_psw.Length throws and the catch returns an empty
                // string.
                if (string.IsNullOrEmpty(p_psw))
                {
                    p_psw = MSMachineGUID;
                }

                string key = "";
                // Only the first 16 characters count, so a guid and the same guid with the "_hash"
                // suffix give the same key when the guid has at least 16 characters.
                if (p_psw.Length >= 16)
                {
                    key = p_psw.Substring(0, 16);
                }
                else
                {
                    key = p_psw.PadLeft(16, Convert.ToChar("0"));
                }

                // Used as both Key and IV, and 16 ASCII characters give a 128-bit key.
                var iv = Encoding.UTF8.GetBytes(key);
                if (p_input == null || p_input.Length <= 0)
                    throw new ArgumentNullException("p_input");
                if (p_psw == null || p_psw.Length <= 0)
                    throw new ArgumentNullException("p_psw");

                byte[] encrypted;

                // Create an RijndaelManaged object
                // with the specified key and IV.
                using (var rijAlg = new RijndaelManaged())
                {
                    rijAlg.Mode = CipherMode.CBC;
                    rijAlg.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                    rijAlg.FeedbackSize = 128;
                    rijAlg.Key = iv;
                    rijAlg.IV = iv;

                    // Create an encryptor to perform the stream transform.
                    var encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                    // Create the streams used for encryption.
                    using (var msEncrypt = new MemoryStream())
                    {
                        using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            using (var swEncrypt = new StreamWriter(csEncrypt))
                            {
                                //Write all data to the stream.
                                swEncrypt.Write(p_input);
                            }
                            // Read after the StreamWriter is disposed, which closes the
                            // CryptoStream and writes the final padded block into msEncrypt.
                            encrypted = msEncrypt.ToArray();
                        }
                    }
                }


                // Return the encrypted bytes from the memory stream.
                return Convert.ToBase64String(encrypted);
            }
            catch (Exception ex)
            {
                m_Common.Log_Error("EncryptText", string.Format("error: {0}", ex.Message));
            }
            return string.Empty;
        }

        /// <summary>
        /// Reverses EncryptText with the key taken from GetMachineGuid and cut or padded to 16
        /// characters. Bad Base64, a wrong key or a padding error is logged together with the input
        /// and gives an empty string.
        /// </summary>
        public string DecryptText(string p_input)
        {
            try
            {
                if (p_input == null || p_input.Length <= 0)
                    throw new ArgumentNullException("input");

                var inputBytes = Convert.FromBase64String(p_input);

                // If GetMachineGuid returns null, kp.Length throws and the catch returns an empty
                // string.
                string kp = GetMachineGuid();

                string key = "";
                if (kp.Length >= 16)
                {
                    key = kp.Substring(0, 16);
                }
                else
                {
                    key = kp.PadLeft(16, Convert.ToChar("0"));
                }

                var iv = Encoding.UTF8.GetBytes(key);

                // Declare the string used to hold
                // the decrypted text.
                string plaintext = null;

                // Create an RijndaelManaged object
                // with the specified key and IV.
                using (var rijAlg = new RijndaelManaged())
                {
                    //Settings
                    rijAlg.Mode = CipherMode.CBC;
                    rijAlg.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                    rijAlg.FeedbackSize = 128;

                    rijAlg.Key = iv;
                    rijAlg.IV = iv;

                    // Create a decrytor to perform the stream transform.
                    var decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                    // Create the streams used for decryption.
                    using (var msDecrypt = new MemoryStream(inputBytes))
                    {
                        using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (var srDecrypt = new StreamReader(csDecrypt))
                            {
                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a string.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }

                }
                return plaintext;

            }
            catch (Exception ex)
            {
                m_Common.Log_Error("DecryptText", string.Format("input:{0}, error: {1}", string.IsNullOrEmpty(p_input) ? "null" : p_input, ex.Message));
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the registry MachineGuid, plus "_" and the MD5 hex of the first active interface
        /// Id when UseNetworkInterface is set. Returns null when either part is unavailable or
        /// anything throws.
        /// </summary>
        private string GetMachineGuid()
        {
            try
            {

                string machineGuid = MSMachineGUID;
                if (string.IsNullOrEmpty(machineGuid))
                {
                    return null;
                }

                if (m_Common.UseNetworkInterface)
                {
                    string macHash = GetMACHashed();
                    if (machineGuid == null || macHash == null)
                    { 
                        return null;
                    }
                    return string.Format("{0}_{1}", machineGuid, macHash);
                }
                return machineGuid;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Reads MachineGuid under HKLM\SOFTWARE\Microsoft\Cryptography without write access.
        /// </summary>
        private string GetMSMachineGuid()
        {
            object res = null;
            try
            {
                // Picks the 64-bit view on 64-bit Windows so that a 32-bit process reads the same
                // value as a 64-bit one instead of the redirected WOW6432Node copy.
                var rv = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                var reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, rv);
                var key = reg.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography", false);
                // The fallback "default" marks a missing value and is mapped to null. A missing
                // key leaves key null, so this call throws and the catch also returns null.
                res = key.GetValue("MachineGuid", "default");
                key.Close();
                reg.Close();

                if (res != null && res.ToString() != "default")
                {
                    return res.ToString();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        private string GetMACHashed()
        {

            try
            {
                // Takes the Id of the first interface that is up, in enumeration order, and gives
                // null when none is up.
                var macAddresses = (from nic in NetworkInterface.GetAllNetworkInterfaces()
                                    where nic.OperationalStatus == OperationalStatus.Up
                                    select nic.Id).FirstOrDefault();


                if (macAddresses == null)
                {
                    return null;
                }
                return GetHashString(macAddresses);
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// MD5 digest of the string's UTF-8 bytes, always 16 bytes.
        /// </summary>
        public byte[] GetHash(string inputString)
        {
            HashAlgorithm algorithm = MD5.Create();
            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }

        public string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in GetHash(inputString))
            {
                // Two uppercase hex digits per byte, so 16 bytes give 32 characters.
                sb.Append(b.ToString("X2"));
            }
                
            return sb.ToString();
        }

        /// <summary>
        /// Reads the Path value from HKLM under the configured prefix plus the product name,
        /// without the LC\ segment that KeyPrefix uses. Returns null when the key or value is
        /// missing or the value is not a string.
        /// </summary>
        private string GetAgreementFilePath()
        {
            try
            {
                var x = Registry.LocalMachine.OpenSubKey(Properties.Settings.Default.RegistryKeyPrefix + m_ProductName + "\\");
                var res = x.GetValue("Path");
                x.Close();
                if (res != null)
                {
                    if (res is string)
                    {

                        string file = res.ToString();
                        // A value with no extension is taken as a folder and gets a trailing
                        // backslash, so GetDirectoryName keeps it whole. Example: C:\App gives
                        // C:\App, and C:\App\terms.pdf also gives C:\App.
                        if (string.IsNullOrEmpty(Path.GetExtension(file)))
                        {
                            if (!file.EndsWith("\\"))
                            {
                                file = file + "\\";
                            }
                        }
                        return Path.GetDirectoryName(file);
                    }
                }
            }
            catch 
            {
                return null;
            }
            return null;
        }

    }
}
