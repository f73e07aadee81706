using System;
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
        /// Response SOAP chiamata licensemanager (test)
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        COM_LicenseResponse GetLicenseResponse();

        /// <summary>
        /// Impostare a true se si vuole utilizzare il wcf di test, altrimenti se il parametro è false viene chiamato il wcf di produzione
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        bool SetTestVersion(bool a_TestVersion);

        /// <summary>
        /// Records an error from the given source; the bool result reports whether logging
        /// succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        bool SetLogError(string p_Source, string p_Error);

        /// <summary>
        /// Returns the concrete class rather than the interface, so COM callers see the class type.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        CheckUpdatesDetail CheckUpdates();

        /// <summary>
        /// DispId 5 is the next free number; new members should continue the sequence, not reuse
        /// one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        void SetUseNetworkInterface(bool p_use); 
    }
    #endregion
}
