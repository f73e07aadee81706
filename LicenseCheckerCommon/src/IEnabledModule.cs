using System;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// One licensed module; ExpirationDate is kept as text, so IsExpired is set separately rather
    /// than computed here.
    /// </summary>
    [System.Runtime.InteropServices.Guid("056C140B-378B-466B-AD92-7CCA32764423")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEnabledModule
    {
        /// <summary>
        /// ID modulo
        /// </summary>
        string ModuleID { get; set; }

        /// <summary>
        /// Nome modulo
        /// </summary>
        string ModuleName { get; set; }

        /// <summary>
        /// Data scadenza licenza
        /// </summary>
        string ExpirationDate { get; set; }

        /// <summary>
        /// Indica se il modulo è scaduto
        /// </summary>
        bool IsExpired { get; set; }
    }
}
