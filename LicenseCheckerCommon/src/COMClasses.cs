using System.Runtime.InteropServices;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// Risposta della licenza esposta via COM
    /// </summary>
    [ComVisible(true)]
    [Guid("82623411-cf17-46ec-9160-3a37126f8745")]
    [ClassInterface(ClassInterfaceType.None)]
    public class COM_LicenseResponse : ICOM_LicenseResponse
    {
        /// <summary>
        /// messaggio del server
        /// </summary>
        public string Messaggio { get; set; }
        /// <summary>
        /// data di creazione
        /// </summary>
        public string CreationDate { get; set; }
        /// <summary>
        /// data di scadenza
        /// </summary>
        public string ExpirationDate { get; set; }
        /// <summary>
        /// nome del device
        /// </summary>
        public string DeviceName { get; set; }
        /// <summary>
        /// postazioni
        /// </summary>
        public string Seats { get; set; }
        /// <summary>
        /// postazioni usate
        /// </summary>
        public string SeatsUsed { get; set; }
        /// <summary>
        /// id della licenza
        /// </summary>
        public string LicenseID { get; set; }
        /// <summary>
        /// nome del file
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// seriale della licenza
        /// </summary>
        public string LicenseSerial { get; set; }
        /// <summary>
        /// dati aggiuntivi
        /// </summary>
        public ExtraData[] ExtraData { get; set; }
        /// <summary>
        /// moduli abilitati
        /// </summary>
        public EnabledModule[] EnabledModules { get; set; }
    }

    /// <summary>
    /// Modulo abilitato esposto via COM
    /// </summary>
    [ComVisible(true)]
    [Guid("05ef8b68-f685-4819-999e-333f7ccc9e50")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EnabledModule : IEnabledModule
    {
        /// <summary>
        /// id del modulo
        /// </summary>
        public string ModuleID { get; set; }
        /// <summary>
        /// nome del modulo
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// data di scadenza
        /// </summary>
        public string ExpirationDate { get; set; }
        /// <summary>
        /// indica se il modulo è scaduto
        /// </summary>
        public bool IsExpired { get; set; }
        /// <summary>
        /// tipo
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// posizione
        /// </summary>
        public int Position { get; set; }
    }

    /// <summary>
    /// Dato aggiuntivo esposto via COM
    /// </summary>
    [ComVisible(true)]
    [Guid("69070f04-801b-4355-ba1d-d8648d984c03")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExtraData : IExtraData
    {
        /// <summary>
        /// nome
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// valore
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// nome del modulo
        /// </summary>
        public string ModuleName { get; set; }
    }
}
