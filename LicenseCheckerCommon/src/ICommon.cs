using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace LicenseCheckerCommon
{
    #region "Interface ICommon"
    /// <summary>
    /// Fixed GUID and DispIds let late-bound COM callers invoke members by number; keep both stable
    /// when adding methods.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E10BEBB1-9C59-417D-BB8B-D3615C154253")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ICommon
    {
        /// <summary>
        /// Login automatica dei dati salvati, alternativa all'uso di user e password per login
        /// </summary>
        /// <returns>Esito del tentativo di login</returns>
        bool AutoLogin();

        /// <summary>
        /// Autentifica l'utente user/pwd e chiama il rilascio licenza
        /// </summary>
        /// <param name="user">nome utente</param>
        /// <param name="pwd">password</param>
        /// <returns>Esito enum</returns>
        Esito Login(string user, string pwd);
        
        /// <summary>
        /// Revoca la licenza
        /// </summary>
        /// <returns>Esito enum</returns>
        Esito RevokeLicense(bool p_autoRevoke);
        
        /// <summary>
        /// Pulisce il registro locale delle chiavi LC
        /// </summary>
        void ClearLicenseRegistry();
        
        /// <summary>
        /// Check the license 
        /// </summary>
        /// <param name="user">username</param>
        /// <param name="pwdhash">password hashed</param>
        /// <returns>Esito enum</returns>
        EsitoLC CheckLicenseOnline(string user, string pwdhash);

        /// <summary>
        /// Get the hash value form a string
        /// </summary>
        /// <param name="password">plain password</param>
        /// <returns>hashed password</returns>
        String GetPasswordHash(string password);

        /// <summary>
        /// Restituisce la risposta in formto COM
        /// Response SOAP chiamata licensemanager (test)
        /// </summary>
        /// <returns>restistuisce objetct</returns>
        [System.Runtime.InteropServices.DispId(1)]
        COM_LicenseResponse GetLicenseResponse();

        /// <summary>
        ///  scrive un errore nel file di log LC_log.log
        /// </summary>
        /// <param name="p_source_method">metodo che chiama la procedura</param>
        /// <param name="p_error">messaggio in input</param>
        /// <returns></returns>
        bool Log_Error(string p_source_method, string p_error);

        /// <summary>
        /// imposta il valore di TestVersion, che abilita il file di log
        /// Impostare a true se si vuole utilizzare il wcf di test, altrimenti se il parametro è false viene chiamato il wcf di produzione
        /// </summary>
        /// <param name="a_TestVersion">booleana testversion</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DispId(2)]
        bool SetTestVersion(bool a_TestVersion);

        /// <summary>
        /// Records an error from the given source; the bool result reports whether logging
        /// succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        bool SetLogError(string p_Source, string p_Error);

        /// <summary>
        /// ritorna true se il certificato contiene comodo all'interno del campo issuer e *.licenseserver.example all'interno del campo subject
        /// </summary>
        /// <param name="sender">oggetto sender</param>
        /// <param name="certification">certificato da controllare</param>
        /// <param name="chain">chain</param>
        /// <param name="sslPolicyErrors">errori sslpolicy</param>
        /// <returns>true se il certificato è ok, false se non ok</returns>
        bool CheckCertificate(object sender,
                                     System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                     System.Security.Cryptography.X509Certificates.X509Chain chain,
                                     System.Net.Security.SslPolicyErrors sslPolicyErrors);

        /// <summary>
        /// Restituisce il file LC cifrato nella stringa
        /// </summary>
        /// <param name="p_FileProperties">Contenuto del file</param>
        /// <returns></returns>
        string GetLCFileContent(CommonClasses.LCFileProperties p_FileProperties);


        /// <summary>
        /// Controlla se ci sono update per il DLL di chiamata
        /// Returns the concrete class rather than the interface, so COM callers see the class type.
        /// </summary>
        /// <returns>Update detail</returns>
        [System.Runtime.InteropServices.DispId(4)]
        CheckUpdatesDetail CheckUpdates();

        /// <summary>
        /// Salva i dati di login dell'applicazione
        /// </summary>
        /// <param name="p_req">Modello dati con le informazioni da salvare</param>
        void SaveApplicationLogin(SaveApplicationLogin_Req p_req);

        /// <summary>
        /// Aggiorna il valore UseNetworkInterface.
        /// DispId 5 is the next free number; new members should continue the sequence, not reuse
        /// one.
        /// </summary>
        /// <param name="p_use">Nuovo valore</param>
        [System.Runtime.InteropServices.DispId(5)]
        void SetUseNetworkInterface(bool p_use);

        /// <summary>
        /// Invia al server delle licenze un log con un messaggio personalizzato
        /// </summary>
        void InsertLog(string p_customMessage);

        /// <summary>
        /// Indica se la licenza supporta l'accesso in contemporanea di più utenti
        /// </summary>
        /// <returns></returns>
        bool ControlloMultiUtente();

        /// <summary>
        /// Metodo da chiamare quando l'applicazione viene chiusa
        /// </summary>
        void ApplicationExit();

        /// <summary>
        /// Ritorna la lista dei PC in cui è stata attivata la licenza con gli id in input
        /// </summary>
        /// <param name="p_licenceIds">id delle licenze con virgola come delimitatore</param>
        /// <returns></returns>
        List<GetLicenseDevices_Res> GetLicenseDevices(string p_licenceIds);

        /// <summary>
        /// Chiama l'api rest con il metodo Release per fare l'update dei release data
        /// </summary>
        /// <param name="p_paramsJson">Parametri in formato json</param>
        /// <returns></returns>
        LC_BaseQueryRespApiModel GetReleaseData(string p_paramsJson);

        /// <summary>
        /// Ottiene il file della release da scaricare
        /// </summary>
        /// <param name="p_releaseID"></param>
        /// <returns></returns>
        GetReleaseFile_Res GetReleaseFile(int p_releaseID);
    }
    #endregion
}
