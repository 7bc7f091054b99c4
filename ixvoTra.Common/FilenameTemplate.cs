using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixvoTra.Common
{
    /// <summary>
    /// Parts of a filed message's file name. The Outlook code names the same values by what they
    /// carry; the alias names are left out of the XML, so the file always holds the fntc* names.
    /// </summary>
    public enum TemplateConstantType
    {
        fntcUserRef = 0,
        fntcDateSent = 1,
        fntcSender = 2,
        fntcSubject = 3,
        fntcDirShort = 4,
        fntcDirLong = 5,
        [XmlIgnore]
        Reference = fntcUserRef,
        [XmlIgnore]
        Date = fntcDateSent,
        [XmlIgnore]
        Sender = fntcSender,
        [XmlIgnore]
        Subject = fntcSubject,
        [XmlIgnore]
        Rcv_sd = fntcDirShort,
        [XmlIgnore]
        Received_Sent = fntcDirLong
    }

    [Serializable]
    public class FilenameTemplateItem : ICloneable
    {
        public bool bActive;
        public TemplateConstantType tctType;

        public object Clone()
        {
            return new FilenameTemplateItem { bActive = this.bActive, tctType = this.tctType };
        }
    }

    /// <summary>
    /// The items in file name order; only active ones take part.
    /// </summary>
    [Serializable]
    public class FilenameTemplate : List<FilenameTemplateItem>, ICloneable
    {
        public const string __sDateFormat = "yyyy-MM-dd HHmm";

        public object Clone()
        {
            FilenameTemplate ftOut = new FilenameTemplate();
            foreach (FilenameTemplateItem ftiItem in this)
            {
                ftOut.Add(ftiItem.Clone() as FilenameTemplateItem);
            }
            return ftOut;
        }

        /// <summary>
        /// Joins the values of the active items in template order with a space. Missing or empty
        /// values are skipped; a DateTime is written as __sDateFormat.
        /// </summary>
        public string BuildFilename(Dictionary<TemplateConstantType, object> dictValues)
        {
            List<string> lsParts = new List<string>();
            foreach (FilenameTemplateItem ftiItem in this)
            {
                object oValue;
                if (!ftiItem.bActive || !dictValues.TryGetValue(ftiItem.tctType, out oValue) || oValue == null)
                {
                    continue;
                }
                string sValue = oValue is DateTime ? ((DateTime)oValue).ToString(__sDateFormat, System.Globalization.CultureInfo.InvariantCulture) : oValue.ToString().Trim();
                if (sValue.Length > 0)
                {
                    lsParts.Add(sValue);
                }
            }
            return string.Join(" ", lsParts.ToArray());
        }
    }
}
