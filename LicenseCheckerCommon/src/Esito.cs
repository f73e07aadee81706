using System.Runtime.InteropServices;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// Kept out of COM, unlike the response classes, so no GUID.
    /// </summary>
    [ComVisible(false)]
    public class Esito
    {
        /// <summary>
        /// Esito LC
        /// </summary>
        public EsitoLC esitoLC { get; set; }
        /// <summary>
        /// Esito operazione corrispondente al controllo licenza
        /// </summary>
        public string messaggio { get; set; }

    }
}
