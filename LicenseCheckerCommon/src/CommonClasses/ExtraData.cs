using System;

namespace LicenseCheckerCommon.CommonClasses
{
    /// <summary>
    /// Maintenance period with start and end held as plain strings; nothing here parses or checks
    /// their order.
    /// </summary>
    public struct Maintenance
	{
		public string Start;
		public string End;

	}
}

namespace LicenseCheckerCommon
{
    #region ExtraData
    /// <summary>
    /// Name/value pair for extra license data, exposed to COM under this fixed GUID.
    /// </summary>
    [System.Runtime.InteropServices.Guid("2D172023-95AF-4E72-81AA-41F1B699D3CC")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IExtraData
    {
        /// <summary>
        /// Nome della variabile extra data
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Valore della variabile extra data
        /// </summary>
        string Value { get; set; }
    }
    #endregion
}
