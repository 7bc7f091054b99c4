using System;
using System.Text.RegularExpressions;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Exception = System.Exception;

namespace ixvoTra.COM.Outlook2007
{
  public partial class Addin2007
  {
    /// <summary>
    /// Implements the OnConnection method of the IDTExtensibility2 interface.
    /// Receives notification that the Add-in is being loaded.
    /// </summary>
    /// <param name="application">Root object of the host application.</param>
    /// <param name="connectMode">Describes how the Add-in is being loaded.</param>
    /// <param name="addInInst">Object representing this Add-in.</param>
    /// <seealso class='IDTExtensibility2' />
    public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
    {
      try
      {
        // If addin already started then just return.
        if (OutlookAddin.CheckAddinStarted()) return;

        System.Windows.Forms.Application.EnableVisualStyles();
        olApplication = (Microsoft.Office.Interop.Outlook.Application)application;
        oInstance = addInInst;
        // The object Outlook created is the one Instance hands out.
        _Instance = this;

        // Only Outlook 2007 is served by this add-in.
        if (Regex.IsMatch(olApplication.Version, "^12\\."))
        {
          Tracer.MakeAddinLog();
          f_inspectors = olApplication.Inspectors;
          f_inspectors.NewInspector += new InspectorsEvents_NewInspectorEventHandler(Inspectors_NewInspector);
          SetUserAccounts();
          AddinSettings.Initialize();
          OutlookAddin.Instance.Startup(olApplication, this);
        }
      }
      catch (Exception e)
      {
        ProcessException.DoProcess(e);
      }
    }

    /// <summary>
    /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
    /// Receives notification that the host application is being unloaded.
    /// </summary>
    /// <param name="custom">Array of parameters that are host application specific.</param>
    /// <seealso class='IDTExtensibility2' />
    public void OnBeginShutdown(ref System.Array custom)
    {
      OutlookAddin.Instance.StopFilingFoldersThread();
      OutlookAddin.Instance.Shutdown();
      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    public void BeforeFormRegionShow(FormRegion FormRegion)
    {
      // The region only carries the "filed" icon and layout; it has nothing to set up.
      Region = FormRegion;
    }
  }
}
