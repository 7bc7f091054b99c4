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
        /// Stores the date as text using the current culture in both directions.
        /// </summary>
        public string dtDate
        {
            get { return m_value.ToString(); }
            set { m_value = DateTime.Parse(value); }
        }
    }
}
