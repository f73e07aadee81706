namespace LicenseCheckerCommon
{
    using System;

    /// <summary>
    /// Risposta della chiamata a GetLicenseDevices
    /// </summary>
    public class GetLicenseDevices_Res
    {
        /// <summary>
        /// Id del record in MD_KEY_REGISTRATION
        /// </summary>
        public int Id;

        /// <summary>
        /// Indica se il device è l'ultimo che si è connesso al server
        /// </summary>
        public bool IsLastRelease;

        /// <summary>
        /// id del device in LC_DEVICE
        /// </summary>
        public int DeviceId;

        /// <summary>
        /// descrizione del device
        /// </summary>
        public string DeviceName;

        /// <summary>
        /// nome della macchina
        /// </summary>
        public string DeviceDesc;

        /// <summary>
        /// release utilizzata
        /// </summary>
        public string ReleaseDesc;

        /// <summary>
        /// data dell'ultima connessione
        /// </summary>
        public DateTime? LastConnection;
    }
}
