// Stands in for Outlook's object model: Outlook's own .msg reading and writing, done here with MsgReader
// (a .msg file into a MailItem) and MsgKit (MailItem.SaveAs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MsgKit.Enums;

namespace Microsoft.Office.Interop.Outlook
{
    internal static class MsgFile
    {
        /// <summary>A sent mail read from a .msg file, not yet in a folder.</summary>
        internal static MailItem Read(NameSpace oSession, string sPath)
        {
            MailItem oMail = new MailItem(oSession);
            using (MsgReader.Outlook.Storage.Message oMsg = new MsgReader.Outlook.Storage.Message(sPath))
            {
                oMail.Subject = oMsg.Subject ?? "";
                if (oMsg.Sender != null)
                {
                    oMail.SenderEmailAddress = oMsg.Sender.Email ?? "";
                    oMail.SenderName = string.IsNullOrEmpty(oMsg.Sender.DisplayName) ? oMail.SenderEmailAddress : oMsg.Sender.DisplayName;
                }
                foreach (MsgReader.Outlook.Storage.Recipient oRecipient in oMsg.Recipients)
                {
                    OlMailRecipientType eType = OlMailRecipientType.olTo;
                    if (oRecipient.Type == MsgReader.Outlook.RecipientType.Cc)
                        eType = OlMailRecipientType.olCC;
                    else if (oRecipient.Type == MsgReader.Outlook.RecipientType.Bcc)
                        eType = OlMailRecipientType.olBCC;
                    oMail.Recipients.AddRecipient(new Recipient(oSession, oRecipient.DisplayName, oRecipient.Email, eType));
                }
                string sHtml = oMsg.BodyHtml;
                if (!string.IsNullOrEmpty(sHtml))
                    oMail.HTMLBody = sHtml;
                else
                    oMail.BodyFormat = OlBodyFormat.olFormatPlain;
                if (!string.IsNullOrEmpty(oMsg.BodyText))
                    oMail.Body = oMsg.BodyText;
                if (oMsg.SentOn.HasValue)
                    oMail.SentOn = oMsg.SentOn.Value.LocalDateTime;
                if (oMsg.ReceivedOn.HasValue)
                    oMail.ReceivedTime = oMsg.ReceivedOn.Value.LocalDateTime;
                else
                    oMail.ReceivedTime = oMsg.SentOn.HasValue ? oMail.SentOn : File.GetLastWriteTime(sPath);
                oMail.CreationTime = oMail.ReceivedTime;
                // Every file read here is marked Sent. Outlook takes the unsent flag from the .msg
                // instead, so an unsent draft opened there has Sent false.
                oMail.Sent = true;
                if (oMsg.Importance.HasValue)
                    oMail.Importance = (OlImportance)(int)oMsg.Importance.Value;
                if (oMsg.Categories != null && oMsg.Categories.Count > 0)
                    oMail.Categories = string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator + " ", oMsg.Categories);
                foreach (object oAttachment in oMsg.Attachments)
                {
                    MsgReader.Outlook.Storage.Attachment oFile = oAttachment as MsgReader.Outlook.Storage.Attachment;
                    if (oFile != null && oFile.Data != null)
                        oMail.Attachments.AddData(oFile.FileName, oFile.Data);
                }
            }
            return oMail;
        }

        /// <summary>Writes the mail as a Unicode .msg: sender, recipients, subject, bodies, dates, importance, attachments.</summary>
        internal static void Write(MailItem oMail, string sPath)
        {
            string sSenderAddress = oMail.SenderEmailAddress;
            string sSenderName = oMail.SenderName;
            if (sSenderAddress.Length == 0)
            {
                Recipient oUser = oMail.Session.CurrentUser;
                sSenderAddress = oUser.Address;
                sSenderName = oUser.Name;
            }
            List<MemoryStream> lstStreams = new List<MemoryStream>();
            using (MsgKit.Email oEmail = new MsgKit.Email(new MsgKit.Sender(sSenderAddress, sSenderName), oMail.Subject, !oMail.Sent))
            {
                foreach (Recipient oRecipient in oMail.Recipients)
                {
                    if (oRecipient.Type == (int)OlMailRecipientType.olCC)
                        oEmail.Recipients.AddCc(oRecipient.Address, oRecipient.Name);
                    else if (oRecipient.Type == (int)OlMailRecipientType.olBCC)
                        oEmail.Recipients.AddBcc(oRecipient.Address, oRecipient.Name);
                    else
                        oEmail.Recipients.AddTo(oRecipient.Address, oRecipient.Name);
                }
                oEmail.BodyText = oMail.Body;
                if (oMail.BodyFormat == OlBodyFormat.olFormatHTML && oMail.HTMLBody.Length > 0)
                    oEmail.BodyHtml = oMail.HTMLBody;
                if (oMail.Sent)
                    oEmail.SentOn = oMail.SentOn.ToUniversalTime();
                if (oMail.ReceivedTime.Year < 4501)
                    oEmail.ReceivedOn = oMail.ReceivedTime.ToUniversalTime();
                oEmail.Importance = (MessageImportance)(int)oMail.Importance;
                foreach (Attachment oAttachment in oMail.Attachments)
                {
                    MemoryStream oStream = new MemoryStream(oAttachment.Data);
                    lstStreams.Add(oStream);
                    oEmail.Attachments.Add(oStream, oAttachment.DisplayName);
                }
                string sFolder = Path.GetDirectoryName(Path.GetFullPath(sPath));
                if (!Directory.Exists(sFolder))
                    throw new System.Runtime.InteropServices.COMException("Cannot save the file: the folder does not exist.");
                oEmail.Save(sPath);
            }
            foreach (MemoryStream oStream in lstStreams)
                oStream.Dispose();
        }
    }
}
