using System;
using System.Xml.Serialization;

namespace ixvoTra.Common
{
    /// <summary>
    /// Added to fully support xml serialization
    /// </summary>    
    public struct dtWrapper
    {
        [XmlIgnore]
        private DateTime m_value;

        /// <summary>
        /// Writes the date as round-trip text (fractions and kind kept); reads that and the current
        /// culture's text written before.
        /// </summary>
        public string dtDate
        {
            get { return m_value.ToString("o"); }
            set { m_value = DateTime.Parse(value, null, System.Globalization.DateTimeStyles.RoundtripKind); }
        }
    }
}
