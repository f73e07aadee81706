namespace LicenseCheckerCommon
{
    /// <summary>
    /// Risultato della chiamata API LC_BaseQuery
    /// </summary>
    public class LC_BaseQueryRespApiModel
    {
        /// <summary>
        /// Numero totale di record della query
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// Dati della query
        /// </summary>
        public object Data { get; set; }

    }
}
