// Stands in for the Outlook host program: the add-in's side of Outlook. Loads the add-in assembly by
// reflection, creates the class named by its ProgId, drives IDTExtensibility2, asks it for its ribbon XML
// (2007/2010) and calls the ribbon callbacks named there, as Outlook does through IDispatch; shows the
// add-in's form region for the message class Outlook's registry holds for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Extensibility;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VELDANIAOutlookServer
{
    internal class AddinHost
    {
        private readonly Outlook.Application oApplication;
        private readonly string sProgId;
        private readonly string sAssemblyFile;
        private readonly Dictionary<string, XmlDocument> dictRibbons = new Dictionary<string, XmlDocument>();
        private object oAddin;
        private Array aCustom = new object[0];

        // What the installer writes into Outlook's registry for the add-in's form region: the message class
        // and the region name the add-in answers to.
        private const string __sRegionMessageClass = "IPM.Note.ixvoTraAddin.Filed";
        private static readonly Dictionary<string, string> dictRegionNames = new Dictionary<string, string>
        {
            { "2007", "ixvoTraAddinRegion2007" },
            { "2010", "CustomMailFormRegion1" }
        };
        private const int __iLcid = 1033;
        private readonly string sRegionName;

        public AddinHost(Outlook.Application Application, string sYear)
        {
            oApplication = Application;
            sProgId = "ixvoTra.COM.Outlook" + sYear + ".Addin" + sYear;
            sAssemblyFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ixvoTra.Outlook" + sYear + ".dll");
            RibbonUI = new RibbonUI();
            Status = "no add-in";
            dictRegionNames.TryGetValue(sYear, out sRegionName);
        }

        public string Status { get; private set; }
        public RibbonUI RibbonUI { get; private set; }

        public bool HasRibbon
        {
            get { return oAddin is IRibbonExtensibility; }
        }

        /// <summary>Loads the add-in and calls OnConnection and OnStartupComplete; the Explorer ribbon is asked for between them.</summary>
        public void Connect()
        {
            if (!File.Exists(sAssemblyFile))
            {
                Status = "add-in " + sProgId + " not found";
                Console.Error.WriteLine("VELDANIAOutlookServer: no add-in " + sAssemblyFile);
                return;
            }
            try
            {
                Assembly oAssembly = Assembly.LoadFrom(sAssemblyFile);
                Type oType = null;
                foreach (Type oCandidate in oAssembly.GetTypes())
                {
                    ProgIdAttribute oProgId = (ProgIdAttribute)Attribute.GetCustomAttribute(oCandidate, typeof(ProgIdAttribute));
                    if (oProgId != null && oProgId.Value == sProgId)
                        oType = oCandidate;
                }
                oType = oType ?? oAssembly.GetType(sProgId, true);
                oAddin = Activator.CreateInstance(oType);
            }
            catch (Exception ex)
            {
                Status = "add-in " + sProgId + " not loaded";
                Log("loading " + sAssemblyFile, ex);
                return;
            }
            IDTExtensibility2 oExtensibility = (IDTExtensibility2)oAddin;
            try
            {
                oExtensibility.OnConnection(oApplication, ext_ConnectMode.ext_cm_Startup, oAddin, ref aCustom);
                Status = "add-in " + sProgId;
            }
            catch (Exception ex)
            {
                Status = "add-in " + sProgId + " failed to connect";
                Log("OnConnection", ex);
                oAddin = null;
                return;
            }
            GetRibbon("Microsoft.Outlook.Explorer");
            try
            {
                oExtensibility.OnStartupComplete(ref aCustom);
            }
            catch (Exception ex)
            {
                Log("OnStartupComplete", ex);
            }
        }

        /// <summary>OnBeginShutdown, the Explorer's Close, then OnDisconnection.</summary>
        public void Shutdown()
        {
            IDTExtensibility2 oExtensibility = oAddin as IDTExtensibility2;
            if (oExtensibility != null)
            {
                try
                {
                    oExtensibility.OnBeginShutdown(ref aCustom);
                }
                catch (Exception ex)
                {
                    Log("OnBeginShutdown", ex);
                }
            }
            foreach (Outlook.Explorer oExplorer in oApplication.Explorers)
            {
                try
                {
                    oExplorer.Close();
                }
                catch (Exception ex)
                {
                    Log("Explorer Close", ex);
                }
            }
            if (oExtensibility != null)
            {
                try
                {
                    oExtensibility.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref aCustom);
                }
                catch (Exception ex)
                {
                    Log("OnDisconnection", ex);
                }
            }
            oAddin = null;
        }

        /// <summary>
        /// The add-in's customUI for this ribbon ID, asked once per ID as Outlook does; the first load calls
        /// the XML's onLoad callback with the ribbon. Null when the add-in has none.
        /// </summary>
        public XmlDocument GetRibbon(string sRibbonId)
        {
            IRibbonExtensibility oRibbonAddin = oAddin as IRibbonExtensibility;
            if (oRibbonAddin == null)
                return null;
            XmlDocument oDocument;
            if (dictRibbons.TryGetValue(sRibbonId, out oDocument))
                return oDocument;
            dictRibbons[sRibbonId] = null;
            string sXml = null;
            try
            {
                sXml = oRibbonAddin.GetCustomUI(sRibbonId);
            }
            catch (Exception ex)
            {
                Log("GetCustomUI(" + sRibbonId + ")", ex);
            }
            if (string.IsNullOrEmpty(sXml))
                return null;
            oDocument = new XmlDocument();
            try
            {
                oDocument.LoadXml(sXml);
            }
            catch (XmlException ex)
            {
                Log("ribbon XML of " + sRibbonId, ex);
                return null;
            }
            dictRibbons[sRibbonId] = oDocument;
            string sOnLoad = oDocument.DocumentElement.GetAttribute("onLoad");
            if (sOnLoad.Length > 0)
                Call(sOnLoad, RibbonUI);
            return oDocument;
        }

        /// <summary>
        /// The add-in's form region for a mail of its class, as Outlook shows it in the inspector: the manifest,
        /// the storage and the icon are asked for, BeforeFormRegionShow is called with the region, and the
        /// manifest's title is shown with the icon. The layout (the storage) is a form made in Outlook's designer,
        /// which is not shown. Null for a mail of any other class or when the add-in gives no region.
        /// </summary>
        public Control GetFormRegion(Outlook.MailItem oMail)
        {
            Outlook.FormRegionStartup oRegionAddin = oAddin as Outlook.FormRegionStartup;
            if (oRegionAddin == null || sRegionName == null || oMail.MessageClass != __sRegionMessageClass)
                return null;
            try
            {
                XmlDocument oManifest = new XmlDocument();
                oManifest.LoadXml(ReadText(oRegionAddin.GetFormRegionManifest(sRegionName, __iLcid)));
                object oStorage = oRegionAddin.GetFormRegionStorage(sRegionName, oMail, __iLcid,
                    Outlook.OlFormRegionMode.olFormRegionRead, Outlook.OlFormRegionSize.olFormRegionTypeSeparate);
                if (oStorage == null)
                    return null;
                stdole.StdPicture oIcon = oRegionAddin.GetFormRegionIcon(sRegionName, __iLcid, Outlook.OlFormRegionIcon.olFormRegionIconDefault) as stdole.StdPicture;
                oRegionAddin.BeforeFormRegionShow(new Outlook.FormRegion());

                FlowLayoutPanel flpRegion = new FlowLayoutPanel();
                flpRegion.Dock = DockStyle.Top;
                flpRegion.AutoSize = true;
                PictureBox pbIcon = new PictureBox();
                pbIcon.SizeMode = PictureBoxSizeMode.AutoSize;
                pbIcon.Image = oIcon == null ? null : oIcon.Image;
                Label lblTitle = new Label();
                lblTitle.AutoSize = true;
                XmlNode xnTitle = oManifest.DocumentElement["title", oManifest.DocumentElement.NamespaceURI];
                lblTitle.Text = xnTitle == null ? sRegionName : xnTitle.InnerText;
                flpRegion.Controls.Add(pbIcon);
                flpRegion.Controls.Add(lblTitle);
                return flpRegion;
            }
            catch (Exception ex)
            {
                Log("form region " + sRegionName, ex);
                return null;
            }
        }

        /// <summary>A manifest as Outlook takes it: the XML text or a stream of it.</summary>
        private static string ReadText(object oData)
        {
            Stream oStream = oData as Stream;
            if (oStream == null)
                return (string)oData;
            using (StreamReader srText = new StreamReader(oStream))
                return srText.ReadToEnd();
        }

        /// <summary>Calls a public method of the add-in by name (any case, as IDispatch does); null when it fails.</summary>
        public object Call(string sMethod, params object[] aoArgs)
        {
            if (oAddin == null)
                return null;
            MethodInfo oMethod = null;
            foreach (MethodInfo oCandidate in oAddin.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                if (string.Equals(oCandidate.Name, sMethod, StringComparison.OrdinalIgnoreCase) && oCandidate.GetParameters().Length == aoArgs.Length)
                    oMethod = oCandidate;
            if (oMethod == null)
            {
                Console.Error.WriteLine("VELDANIAOutlookServer: the add-in has no callback " + sMethod + " with " + aoArgs.Length + " argument(s)");
                return null;
            }
            try
            {
                return oMethod.Invoke(oAddin, aoArgs);
            }
            catch (TargetInvocationException ex)
            {
                Log(sMethod, ex.InnerException);
            }
            catch (Exception ex)
            {
                Log(sMethod, ex);
            }
            return null;
        }

        public static void Log(string sWhere, Exception ex)
        {
            Console.Error.WriteLine("VELDANIAOutlookServer: " + sWhere + ": " + ex);
        }
    }

    /// <summary>The ribbon handed to the add-in's onLoad; Invalidate redraws every strip showing its buttons.</summary>
    internal class RibbonUI : IRibbonUI
    {
        private readonly List<AddinStrip> lstStrips = new List<AddinStrip>();

        public void Invalidate()
        {
            AddinStrip[] aStrips;
            lock (lstStrips) aStrips = lstStrips.ToArray();
            foreach (AddinStrip oStrip in aStrips)
                oStrip.Redraw();
        }

        public void InvalidateControl(string ControlID)
        {
            Invalidate();
        }

        internal void Add(AddinStrip oStrip)
        {
            lock (lstStrips) lstStrips.Add(oStrip);
        }

        internal void Remove(AddinStrip oStrip)
        {
            lock (lstStrips) lstStrips.Remove(oStrip);
        }
    }

    /// <summary>The control handed to a ribbon callback: its id and the window (Explorer or Inspector).</summary>
    internal class RibbonControl : IRibbonControl
    {
        public RibbonControl(string sId, object oContext, string sTag)
        {
            Id = sId;
            Context = oContext;
            Tag = sTag;
        }

        public string Id { get; private set; }
        public object Context { get; private set; }
        public string Tag { get; private set; }
    }
}
