// Stands in for the Outlook host program: the strip showing an add-in's buttons in a window, either the
// buttons of its ribbon XML (2007/2010: label, onAction, getVisible/getEnabled, a group's getVisible) or
// the command bar buttons it created (2003: a click raises the button's Click).
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Core;

namespace VELDANIAOutlookServer
{
    internal class AddinStrip : ToolStrip
    {
        private readonly AddinHost oHost;
        private readonly object oContext;
        private readonly XmlDocument oRibbon;
        private readonly CommandBars oBars;
        private bool bRedrawPending;

        /// <summary>Buttons of the ribbon XML, called with oContext (Explorer or Inspector) as the control's context.</summary>
        public AddinStrip(AddinHost Host, object Context, XmlDocument Ribbon)
        {
            oHost = Host;
            oContext = Context;
            oRibbon = Ribbon;
            oHost.RibbonUI.Add(this);
            Disposed += delegate { oHost.RibbonUI.Remove(this); };
            Fill();
        }

        /// <summary>Buttons of the command bars.</summary>
        public AddinStrip(AddinHost Host, CommandBars Bars)
        {
            oHost = Host;
            oBars = Bars;
            EventHandler handler = delegate { Redraw(); };
            oBars.Changed += handler;
            Disposed += delegate { oBars.Changed -= handler; };
            Fill();
        }

        /// <summary>Rebuilds the buttons on the window's thread (callers may be on any thread).</summary>
        public void Redraw()
        {
            if (IsDisposed)
                return;
            if (!IsHandleCreated)
            {
                Fill();
                return;
            }
            lock (this)
            {
                if (bRedrawPending)
                    return;
                bRedrawPending = true;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                lock (this) bRedrawPending = false;
                if (!IsDisposed)
                    Fill();
            });
        }

        private void Fill()
        {
            Items.Clear();
            if (oRibbon != null)
                FillRibbon();
            else
                FillBars();
            Visible = Items.Count > 0;
        }

        private void FillRibbon()
        {
            foreach (XmlNode oNode in oRibbon.GetElementsByTagName("*"))
            {
                XmlElement oGroup = oNode as XmlElement;
                if (oGroup == null || oGroup.LocalName != "group" || !Shown(oGroup, "getVisible", "visible"))
                    continue;
                if (Items.Count > 0)
                    Items.Add(new ToolStripSeparator());
                string sGroupLabel = Label(oGroup);
                if (sGroupLabel.Length > 0)
                    Items.Add(new ToolStripLabel(sGroupLabel + ":"));
                foreach (XmlNode oChild in oGroup.GetElementsByTagName("*"))
                {
                    XmlElement oButton = oChild as XmlElement;
                    if (oButton == null || (oButton.LocalName != "button" && oButton.LocalName != "toggleButton") || !Shown(oButton, "getVisible", "visible"))
                        continue;
                    ToolStripButton oItem = new ToolStripButton(Label(oButton));
                    // Only the static screentip attribute is read. A getScreentip callback, which
                    // Outlook would call for the tooltip, is ignored.
                    oItem.ToolTipText = oButton.GetAttribute("screentip");
                    oItem.Enabled = Shown(oButton, "getEnabled", "enabled");
                    string sOnAction = oButton.GetAttribute("onAction");
                    bool bToggle = oButton.LocalName == "toggleButton";
                    RibbonControl oControl = ControlOf(oButton);
                    oItem.Click += delegate
                    {
                        if (sOnAction.Length == 0)
                            return;
                        // A toggleButton's onAction always gets true as its pressed argument here,
                        // and getPressed is never asked. Outlook passes the button's new state, so
                        // repeated clicks alternate between true and false.
                        if (bToggle)
                            oHost.Call(sOnAction, oControl, true);
                        else
                            oHost.Call(sOnAction, oControl);
                    };
                    Items.Add(oItem);
                }
            }
        }

        private void FillBars()
        {
            foreach (CommandBar oBar in oBars)
            {
                if (!oBar.Visible)
                    continue;
                int nBefore = Items.Count;
                foreach (CommandBarControl oControl in oBar.Controls)
                {
                    ToolStripItem oItem = BarItem(oControl);
                    if (oItem != null)
                        Items.Add(oItem);
                }
                if (Items.Count > nBefore && nBefore > 0)
                    Items.Insert(nBefore, new ToolStripSeparator());
            }
        }

        private static ToolStripItem BarItem(CommandBarControl oControl)
        {
            if (!oControl.Visible)
                return null;
            CommandBarPopup oPopup = oControl as CommandBarPopup;
            if (oPopup != null)
            {
                ToolStripDropDownButton oMenu = new ToolStripDropDownButton(oPopup.Caption);
                foreach (CommandBarControl oSub in oPopup.Controls)
                {
                    ToolStripItem oItem = BarItem(oSub);
                    if (oItem != null)
                        oMenu.DropDownItems.Add(oItem);
                }
                return oMenu.DropDownItems.Count > 0 ? oMenu : null;
            }
            CommandBarButton oButton = oControl as CommandBarButton;
            if (oButton == null)
                return null;
            ToolStripButton oStripButton = new ToolStripButton(oButton.Caption);
            oStripButton.ToolTipText = oButton.TooltipText;
            oStripButton.Enabled = oButton.Enabled;
            stdole.StdPicture oPicture = oButton.Picture as stdole.StdPicture;
            if (oPicture != null && oPicture.Image != null && oButton.Style != MsoButtonStyle.msoButtonCaption)
                oStripButton.Image = oPicture.Image;
            oStripButton.Click += delegate
            {
                try
                {
                    oButton.Execute();
                }
                catch (Exception ex)
                {
                    AddinHost.Log("Click of " + oButton.Caption, ex);
                }
            };
            return oStripButton;
        }

        private RibbonControl ControlOf(XmlElement oElement)
        {
            string sId = oElement.GetAttribute("id");
            if (sId.Length == 0)
                sId = oElement.GetAttribute("idQ");
            if (sId.Length == 0)
                sId = oElement.GetAttribute("idMso");
            return new RibbonControl(sId, oContext, oElement.GetAttribute("tag"));
        }

        private string Label(XmlElement oElement)
        {
            string sGetLabel = oElement.GetAttribute("getLabel");
            if (sGetLabel.Length > 0)
                return oHost.Call(sGetLabel, ControlOf(oElement)) as string ?? "";
            string sLabel = oElement.GetAttribute("label");
            return sLabel.Length > 0 ? sLabel : oElement.GetAttribute("id");
        }

        /// <summary>The callback's answer when there is one, else the static attribute (default true).</summary>
        private bool Shown(XmlElement oElement, string sCallback, string sAttribute)
        {
            string sMethod = oElement.GetAttribute(sCallback);
            if (sMethod.Length > 0)
            {
                object oResult = oHost.Call(sMethod, ControlOf(oElement));
                return oResult is bool && (bool)oResult;
            }
            // Only the exact text "false" hides or disables an element in this stub. The customUI
            // schema types these attributes as booleans, which Office also reads as false when
            // written "0".
            return oElement.GetAttribute(sAttribute) != "false";
        }
    }
}
