namespace LicenseCheckerCommon
{
    /// <summary>
    /// Risposta della chiamata a GetReleaseFile
    /// </summary>
    public class GetReleaseFile_Res
    {
        /// <summary>
        /// Nome del file
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Contenuto del file in byte[]
        /// </summary>
        public byte[] FileContent { get; set; }

    }
}
