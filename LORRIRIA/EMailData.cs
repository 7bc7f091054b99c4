/*
 * Converts a message's fields to and from a flat list of named IndexDataField values for a
 * Lucene-based index. GetData emits one entry per field under the FDS_ names. It flattens
 * recipient and attachment lists into delimited strings and writes the delivery time twice, once
 * as text and once as a sortable code. SetData walks such a list and fills the matching fields,
 * skipping unknown names. The static Pack/Unpack pairs define the string formats and must stay in
 * step, since whatever one writes the other has to parse.
 */
using System;
using System.Collections.Generic;

using Lucene.Net.Documents;

namespace LORRIRIA
{
    public class EMailData
    {
        public EMailData() { }

        /// <summary>
        /// The string values, not the constant names, are the keys stored in each entry and matched
        /// by SetData's switch. Changing a value means fields stored under the old key are no
        /// longer matched and are skipped.
        /// </summary>
        public const string FDS_FILENAME = "Save";
        public const string FDS_LOCATION = "location";
        public const string FDS_BODY = "Cont";
        public const string FDS_SUBJECT = "Subject";
        public const string FDS_RECIPIENTS = "recipients";
        public const string FDS_ATTACHMENTS = "attachments";
        public const string FDS_FROM = "from";
        public const string FDS_CATEGORY = "category";
        public const string FDS_MESSAGEID = "messageid";
        public const string FDS_USERTAG = "usertag";
        public const string FDS_ATTACHMENTSFILESCOUNT = "IndexedDate";
        public const string FDS_RECEIVED = "Date";
        public const string FDS_RECEIVED_CODE = "received_code";
        public const string FDS_FOLDER = "Init";
        /// <summary>
        /// Lower bound applied by PackDate. An earlier time, such as an unset DateTime in year 1,
        /// is packed as 1 January 1979.
        /// </summary>
        public static readonly DateTime DT_LUCENE_MINVALUE = new DateTime(1979, 01, 01);

        public string sFilename;
        public string sLocation;
        public string sFolder;
        public string sBody;
        public string sSubject;
        /// <summary>
        /// GetData passes this list and lsAttachments straight to the Pack methods, which iterate
        /// them, so both must be non-null before GetData is called.
        /// </summary>
        public List<EMailContact> lsRecipients;
        public List<string> lsAttachments;
        public string sFrom;
        public string sCategory;
        public string sMessageID;
        public string sUserTag;
        public int iAttachmentsCount;
        public DateTime dtDeliveryTime;

        /// <summary>
        /// Entries come out in a fixed order, with RECEIVED before RECEIVED_CODE. String fields are
        /// passed as they are, including null.
        /// </summary>
        public List<IndexDataField> GetData()
        {
            List<IndexDataField> lsio = new List<IndexDataField>();
            lsio.Add(new IndexDataField(FDS_FILENAME, sFilename));
            lsio.Add(new IndexDataField(FDS_LOCATION, sLocation));
            lsio.Add(new IndexDataField(FDS_BODY, sBody));
            lsio.Add(new IndexDataField(FDS_SUBJECT, sSubject));
            lsio.Add(new IndexDataField(FDS_RECIPIENTS, PackRecipients(lsRecipients)));
            lsio.Add(new IndexDataField(FDS_ATTACHMENTS, PackAttachments(lsAttachments)));
            lsio.Add(new IndexDataField(FDS_FROM, sFrom));
            lsio.Add(new IndexDataField(FDS_CATEGORY, sCategory));
            lsio.Add(new IndexDataField(FDS_MESSAGEID, sMessageID));
            lsio.Add(new IndexDataField(FDS_USERTAG, sUserTag));
            lsio.Add(new IndexDataField(FDS_ATTACHMENTSFILESCOUNT, iAttachmentsCount));
            // Culture-dependent text from DateTime.ToString. The packed code on the next entry is
            // a digit string whose text order matches time order.
            lsio.Add(new IndexDataField(FDS_RECEIVED, dtDeliveryTime.ToString()));
            lsio.Add(new IndexDataField(FDS_RECEIVED_CODE, PackDate(dtDeliveryTime)));
            lsio.Add(new IndexDataField(FDS_FOLDER, sFolder));

            return lsio;
        }

        /// <summary>
        /// Each entry overwrites the field it names, so with duplicate names the last one wins.
        /// Fields absent from the list keep their current values, and unknown names are skipped.
        /// </summary>
        public void SetData(List<IndexDataField> lsFields)
        {
            foreach(IndexDataField idf in lsFields)
            {
                switch(idf.sName)
                {
                    case FDS_FILENAME:
                        sFilename = Convert.ToString(idf.oValue);
                        break;
                    case FDS_LOCATION:
                        sLocation = Convert.ToString(idf.oValue);
                        break;
                    case FDS_BODY:
                        sBody = Convert.ToString(idf.oValue);
                        break;
                    case FDS_SUBJECT:
                        sSubject = Convert.ToString(idf.oValue);
                        break;
                    case FDS_FOLDER:
                        sFolder = Convert.ToString(idf.oValue);
                        break;
                    case FDS_RECIPIENTS:
                        lsRecipients = UnpackRecipients(Convert.ToString(idf.oValue));
                        break;
                    case FDS_ATTACHMENTS:
                        lsAttachments = UnpackAttachments(Convert.ToString(idf.oValue));
                        break;
                    case FDS_FROM:
                        sFrom = Convert.ToString(idf.oValue);
                        break;
                    // Both this case and FDS_RECEIVED set dtDeliveryTime; in GetData's order the
                    // code comes later, so its value is the one kept. The cast requires a string
                    // value; any other type throws InvalidCastException.
                    case FDS_RECEIVED_CODE:
                        dtDeliveryTime = UnpackDate((string)idf.oValue);
                        break;
                    case FDS_CATEGORY:
                        sCategory = Convert.ToString(idf.oValue);
                        break;
                    case FDS_MESSAGEID:
                        sMessageID = Convert.ToString(idf.oValue);
                        break;
                    case FDS_USERTAG:
                        sUserTag = Convert.ToString(idf.oValue);
                        break;
                    case FDS_ATTACHMENTSFILESCOUNT:
                        // Convert.ToInt32 accepts the boxed int written by GetData as well as
                        // numeric text; a null value gives 0.
                        iAttachmentsCount = Convert.ToInt32(idf.oValue);
                        break;
                    // This field is written with DateTime.ToString in GetData, not PackDate, so it
                    // is read back as date text.
                    case FDS_RECEIVED:
                        dtDeliveryTime = Convert.ToDateTime(idf.oValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Joins contacts as name|address separated by ';'. For example, Ann/a@x and Bob/b@y give
        /// "Ann|a@x;Bob|b@y", and an empty list gives an empty string.
        /// </summary>
        public static string PackRecipients(List<EMailContact> Recipients)
        {
            string sresult = string.Empty;
            foreach(EMailContact emc in Recipients)
            {
                sresult += emc.sName + "|" + emc.sAddress + ";";
            }
            return sresult.TrimEnd(';');
        }

        /// <summary>
        /// Reverses PackRecipients by splitting on ';' and then on '|'. A part with no '|' becomes
        /// a contact with an empty address, so "Bob" gives name Bob. An empty input still yields
        /// one contact with both fields empty, because Split returns one empty element.
        /// </summary>
        public static List<EMailContact> UnpackRecipients(string sPackedRecipients)
        {
            List<EMailContact> lsemc = new List<EMailContact>();
            string[] sPerson = sPackedRecipients.Split(';');
            foreach(string s in sPerson)
            {
                string[] sItem = s.Split('|');
                lsemc.Add(new EMailContact()
                {
                    sName = sItem[0],
                    sAddress = sItem.Length > 1 ? sItem[1] : string.Empty,
                });
            }
            return lsemc;
        }

        public static string PackSender(EMailContact Sender)
        {
            return Sender.sName + "|" + Sender.sAddress;
        }

        /// <summary>
        /// Inverse of PackSender. The input must contain a '|'; without one, sParts[1] throws
        /// IndexOutOfRangeException, and any text after a second '|' is dropped.
        /// </summary>
        public static EMailContact UnpackSender(string sPackedSender)
        {
            string[] sParts = sPackedSender.Split('|');
            EMailContact emc = new EMailContact();
            emc.sName = sParts[0];
            emc.sAddress = sParts[1];
            return emc;
        }

        /// <summary>
        /// Joins names with '*', so [a.pdf, b.doc] gives "a.pdf*b.doc" and an empty list gives an
        /// empty string.
        /// </summary>
        public static string PackAttachments(List<string> lsAttachments)
        {
            string sResult = string.Empty;
            foreach(string s in lsAttachments)
            {
                sResult += s + "*";
            }
            return sResult.TrimEnd('*');
        }

        /// <summary>
        /// An empty string gives an empty list.
        /// </summary>
        public static List<string> UnpackAttachments(string sPackedAttachments)
        {
            List<string> lsResult = new List<string>();
            // RemoveEmptyEntries drops empty segments, so "a**b" yields two items.
            string[] sRaw = sPackedAttachments.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
            foreach(string s in sRaw)
            {
                lsResult.Add(s);
            }
            return lsResult;
        }        

        public static DateTime UnpackDate(string sString)
        {
            // PackDate stores the time in UTC; it is read back in local time.
            return DateTools.StringToDate(sString).ToLocalTime();
        }

        /// <summary>
        /// Produces Lucene DateTools text at millisecond resolution, a fixed-width digit string
        /// that sorts in time order. Times earlier than DT_LUCENE_MINVALUE are raised to it first.
        /// </summary>
        public static string PackDate(DateTime dtDate)
        {
            if (dtDate < DT_LUCENE_MINVALUE)
                dtDate = DT_LUCENE_MINVALUE;
            if (dtDate > DateTime.MaxValue)
                return DateTools.DateToString(DateTime.MaxValue, DateResolution.MILLISECOND);
            if (dtDate < DateTime.MinValue)
                return DateTools.DateToString(DateTime.MinValue, DateResolution.MILLISECOND);
            return DateTools.DateToString(dtDate, DateResolution.MILLISECOND);
        }
    }
}
