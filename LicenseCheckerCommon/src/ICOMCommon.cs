/*
 * Declares the dual COM interfaces through which unmanaged callers read license response data and
 * connection settings, by vtable or IDispatch.
 */
using System;
using System.Runtime.InteropServices;

namespace LicenseCheckerCommon
{
    #region COM interop interface section

    /// <summary>
    /// COM_LicenseResponse implements this with ClassInterfaceType.None, so COM clients see only
    /// these members; their order fixes the vtable layout, so reordering or inserting members
    /// breaks already-compiled early-bound callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("e09c29fd-f4aa-4caa-92b1-21e01f837036")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICOM_LicenseResponse
    {
        string Messaggio { get; set; }
        string CreationDate { get; set; }
        string ExpirationDate { get; set; }
        string DeviceName { get; set; }
        /// <summary>
        /// GetLicenseResponse fills both arrays with the COM-visible ExtraData and EnabledModule
        /// types and sets them to empty arrays, never null.
        /// </summary>
        ExtraData[] ExtraData { get; set; }
        EnabledModule[] EnabledModules { get; set; }
        string Seats { get; set; }
        string SeatsUsed { get; set; }
        string LicenseID { get; set; }
        string FileName { get; set; }
        string LicenseSerial { get; set; }
    }

    [ComVisible(true)]
    [Guid("6cce8bf9-8a83-4937-8874-b03f24731f0d")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICOM_ConnectionSettings
    {
        string Company { get; set; }
        string ProxyPort { get; set; }
        bool AskCredentialsToWindows { get; set; }
        string ProxyUserName { get; set; }
        string ProxyPassword { get; set; }

    }

    #endregion COM interop interface section
}
