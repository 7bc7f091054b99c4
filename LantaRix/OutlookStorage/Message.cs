/*
 * Wraps an Outlook .msg file opened through MsgReader and exposes its fields as plain strings, a
 * local submit time and lists of the Attachment and Recipient classes below. Each list property
 * builds a new list from the reader on every get, so callers can change what they receive without
 * touching the message. The reader stays open from the constructor until Dispose, and every
 * property reads through it, so none of them can be used after Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LantaRix.OutlookStorage
{
    /// <summary>
    /// One Outlook .msg file read through MsgReader: sender, subject, body, submit time,
    /// categories, transport headers, attachments and recipients.
    /// </summary>
    public class Message : IDisposable
    {
        /// <summary>
        /// The open reader; Dispose sets it to null, after which every property fails on it.
        /// </summary>
        MsgReader.Outlook.Storage.Message m_Message;

        public Message(string sPath)
        {
            // FileAccess.Read: the file is opened only for reading.
            m_Message = new MsgReader.Outlook.Storage.Message(sPath, FileAccess.Read);
        }

        public string[] Categories
        {
            get
            {
                // A message with no categories gives an empty array, never null, so callers can
                // loop without a check.
                if (m_Message.Categories == null)
                    return new string[0];
                // Copied into a new array, so changes by the caller don't reach the reader's list.
                return new List<string>(m_Message.Categories).ToArray();
            }
        }

        public string BodyText
        {
            get { return m_Message.BodyText; }
        }

        public string Subject
        {
            get { return m_Message.Subject; }
        }

        public string From
        {
            // Null when the message has no sender; FromEmail follows the same rule.
            get { return m_Message.Sender != null ? m_Message.Sender.DisplayName : null; }
        }

        public string FromEmail
        {
            get { return m_Message.Sender != null ? m_Message.Sender.Email : null; }
        }

        public string TransportHeaders
        {
            get { return m_Message.TransportMessageHeaders; }
        }

        public DateTime ClientSubmitTime
        {
            // SentOn is turned into local time; a message without it reports DateTime.MinValue,
            // which callers test for instead of null.
            get { return m_Message.SentOn.HasValue ? m_Message.SentOn.Value.LocalDateTime : DateTime.MinValue; }
        }

        public List<Attachment> Attachments
        {
            get
            {
                List<Attachment> lsAttachments = new List<Attachment>();
                // Only plain attachments and embedded messages are kept, each by its file name;
                // any other entry is skipped.
                foreach (object oAttachment in m_Message.Attachments)
                {
                    if (oAttachment is MsgReader.Outlook.Storage.Attachment)
                        lsAttachments.Add(new Attachment(((MsgReader.Outlook.Storage.Attachment)oAttachment).FileName));
                    else if (oAttachment is MsgReader.Outlook.Storage.Message)
                        lsAttachments.Add(new Attachment(((MsgReader.Outlook.Storage.Message)oAttachment).FileName));
                }
                return lsAttachments;
            }
        }

        public List<Recipient> Recipients
        {
            get
            {
                List<Recipient> lsRecipients = new List<Recipient>();
                // One Recipient per reader entry, in the reader's order, with name and address
                // passed on as they are.
                foreach (MsgReader.Outlook.Storage.Recipient r in m_Message.Recipients)
                    lsRecipients.Add(new Recipient(r.DisplayName, r.Email));
                return lsRecipients;
            }
        }

        public void Dispose()
        {
            // The null check and the reset make a second Dispose do nothing.
            if (m_Message != null)
            {
                m_Message.Dispose();
                m_Message = null;
            }
        }
    }

    /// <summary>
    /// An attachment of a message, by its file name.
    /// </summary>
    public class Attachment
    {
        public string Filename;

        public Attachment(string sFilename)
        {
            Filename = sFilename;
        }
    }

    /// <summary>
    /// A recipient of a message: display name and address.
    /// </summary>
    public class Recipient
    {
        public string DisplayName;
        public string Email;

        public Recipient(string sDisplayName, string sEmail)
        {
            DisplayName = sDisplayName;
            Email = sEmail;
        }
    }
}
