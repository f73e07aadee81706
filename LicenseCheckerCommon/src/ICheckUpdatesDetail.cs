using System;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// COM clients bind to this interface by its fixed GUID, so changing the GUID or reordering
    /// members breaks already registered callers.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E176E579-70E8-4558-B1BB-5D60675DF620")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ICheckUpdatesDetail
    {
        /// <summary>
        /// Esito esecuzione CheckUpdate
        /// </summary>
        bool Esito { get; set; }

        /// <summary>
        /// Indica se la versione è cambiata rispetto a quella corrente
        /// </summary>
        bool NewVersion { get; set; }

        /// <summary>
        /// // Messaggio di errore
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// // url di download
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// //note versioni
        /// </summary>
        string Notes { get; set; }

    }
}
