using System;
using System.Drawing;
using Microsoft.Office.Core;

namespace ixvoTra.Common.Office
{
    /// <summary>
    /// Creates the add-in's toolbars and their controls in the command bars of the window being
    /// wrapped. InitToolbarManager must be called with that window's command bars first.
    /// </summary>
    public class ToolbarManager
    {
        private static ToolbarManager _Instance;
        private CommandBars oCommandBars;

        private ToolbarManager()
        {
        }

        public static ToolbarManager Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new ToolbarManager();
                return _Instance;
            }
        }

        public static void InitToolbarManager(CommandBars CommandBars)
        {
            Instance.oCommandBars = CommandBars;
        }

        public CommandBars CommandBars
        {
            get { return oCommandBars; }
        }

        /// <summary>
        /// Adds a temporary toolbar with this name; one left over under the same name is deleted first,
        /// so its buttons are never reused without their click handlers.
        /// </summary>
        public CommandBar CreateToolbar(string sName)
        {
            try
            {
                oCommandBars[sName].Delete();
            }
            catch { }
            return oCommandBars.Add(sName, MsoBarPosition.msoBarTop, false, true);
        }

        public CommandBarControl CreateToolbarControl(CommandBar oToolbar, MsoControlType eControlType, string sCaption, string sTag, Image imgIcon, MsoButtonStyle eStyle)
        {
            CommandBarControl oControl = oToolbar.Controls.Add(eControlType, Type.Missing, Type.Missing, Type.Missing, true);
            oControl.Caption = sCaption;
            oControl.Tag = sTag;
            CommandBarButton oButton = oControl as CommandBarButton;
            if (oButton != null)
            {
                oButton.Style = eStyle;
                if (imgIcon != null)
                    oButton.Picture = OfficeImageConverter.Convert(imgIcon);
            }
            oControl.Visible = true;
            return oControl;
        }
    }
}
