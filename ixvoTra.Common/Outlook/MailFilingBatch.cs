using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Saves a list of messages as .msg files into one location. The options are static and are
    /// set by OutlookUtility.StartMessagesFiling, under CanFile, before each batch. The result
    /// lists hold file names relative to the location.
    /// </summary>
    public class MailFilingBatch
    {
        public static bool deleteAfterFiling;
        /// <summary>
        /// The message left in Outlook is marked unread after filing.
        /// </summary>
        public static bool markUnread;
        /// <summary>
        /// Messages already marked filed are skipped.
        /// </summary>
        public static bool skipMessages;
        /// <summary>
        /// Each message goes into the subfolder that matches its Outlook folder below
        /// folderRootPath.
        /// </summary>
        public static bool useFolderStructure;
        public static string folderRootPath;

        public ClonableStringList filedNames = new ClonableStringList();
        public ClonableStringList duplicateNames = new ClonableStringList();
        public ClonableStringList failedNames = new ClonableStringList();
        private bool bStopped;

        /// <summary>
        /// True when the batch stopped because the location could no longer be reached.
        /// </summary>
        public bool IsStopped()
        {
            return bStopped;
        }

        /// <summary>
        /// A file that already exists under the built name is left as it is and the message counts
        /// as a duplicate; filed and duplicate messages are both marked filed (or deleted when
        /// asked). Progress goes to DalveMex after each message. A break request from DalveMex ends
        /// the batch after the current message.
        /// </summary>
        public void FileMessages(List<MailItem> lstMessages, string sLocation, string sUserReference)
        {
            OutlookUtility.BreakFiling = false;
            for (int i = 0; i < lstMessages.Count; i++)
            {
                if (OutlookUtility.BreakFiling)
                {
                    Tracer.LogInfo("Filing is broken by user");
                    break;
                }
                if (!PermissionsChecker.CheckDirectory(sLocation))
                {
                    Tracer.LogInfo("Location " + sLocation + " is not reachable, filing stopped");
                    bStopped = true;
                    break;
                }
                MailItem mail = lstMessages[i];
                string sName = null;
                try
                {
                    if (skipMessages && mail.MessageClass == OutlookUtility.__ixvoTraFiledMessageClass)
                        continue;
                    sName = OutlookUtility.BuildMessageFilename(sUserReference, mail);
                    if (useFolderStructure)
                    {
                        string sSubFolder = GetRelativeFolder(mail);
                        if (sSubFolder.Length > 0)
                        {
                            Directory.CreateDirectory(Path.Combine(sLocation, sSubFolder));
                            sName = sSubFolder + @"\" + sName;
                        }
                    }
                    string sPath = Path.Combine(sLocation, sName);
                    if (File.Exists(sPath))
                    {
                        Tracer.LogInfo("Already exists: " + sPath);
                        duplicateNames.Add(sName);
                    }
                    else
                    {
                        mail.SaveAs(sPath, OlSaveAsType.olMSGUnicode);
                        Tracer.LogInfo("Filed: " + sPath);
                        filedNames.Add(sName);
                    }
                    OutlookUtility.RecordFiledLocation(sLocation, OutlookUtility.SuggestAddress(mail));
                    if (deleteAfterFiling)
                        mail.Delete();
                    else
                    {
                        if (markUnread)
                            mail.UnRead = true;
                        OutlookUtility.MarkMessageFiled(mail);
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogError("MailFilingBatch.FileMessages: " + ProcessException.GetMessageString(ex));
                    if (!PermissionsChecker.CheckDirectory(sLocation))
                    {
                        bStopped = true;
                        break;
                    }
                    failedNames.Add(sName ?? string.Empty);
                }
                finally
                {
                    frmInterprocessAddin.Instance.SendFilingSetProgress(i + 1, lstMessages.Count);
                }
            }
        }

        /// <summary>
        /// The message's Outlook folder path below folderRootPath, each folder name made valid
        /// for the file system; empty for a message in the root folder itself.
        /// </summary>
        private static string GetRelativeFolder(MailItem mail)
        {
            string sFolderPath = (mail.Parent as MAPIFolder).FolderPath;
            string sRoot = (folderRootPath ?? string.Empty).TrimEnd('\\');
            if (sRoot.Length == 0 || !sFolderPath.StartsWith(sRoot, StringComparison.OrdinalIgnoreCase)
                || (sFolderPath.Length > sRoot.Length && sFolderPath[sRoot.Length] != '\\'))
                return string.Empty;
            string[] asFolders = sFolderPath.Substring(sRoot.Length).Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < asFolders.Length; i++)
                asFolders[i] = FileNamer.RemoveInvalidNameChars(asFolders[i]);
            return string.Join(@"\", asFolders);
        }
    }
}
