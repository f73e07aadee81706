using System.Collections.Generic;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// Esprime i parametri comuni delle query eseguiti dalle API/dalle pagine
    /// </summary>
    public class LC_DataParams
    {
        /// <summary>
        /// filtro sui dati
        /// </summary>
        public string filter { get; set; }

        /// <summary>
        /// parametri del filtro
        /// </summary>
        public List<object> filterParams { get; set; }

        /// <summary>
        /// riparti da record dalla posizione indicata, utile per lo scorrimento
        /// </summary>
        public int skip { get; set; }

        /// <summary>
        /// prendi i record indicati a partire dalla posizione (skip)
        /// </summary>
        public int take { get; set; }

        /// <summary>
        /// ordina i risultati in base a questa stringa
        /// </summary>
        public string sort { get; set; }

        /// <summary>
        /// contiene l'eventuale codice relativo all'SI per eseguire le query con lo schema corretto
        /// </summary>
        public string schema { get; set; }

        /// <summary>
        /// lista di campi da prendere nelle query select
        /// </summary>
        public List<string> selectFields { get; set; }
    }
}
