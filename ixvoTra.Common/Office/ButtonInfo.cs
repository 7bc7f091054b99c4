/*
 * Holds the caption, tooltip, icon and click handler for one command bar button; the constructor
 * copies each argument into its public field unchanged.
 */
using System.Drawing;
using Microsoft.Office.Core;

namespace ixvoTra.Common.Office
{
    /// <summary>
    /// What AddinStartup.EnsureButton needs to find or create one command bar button.
    /// </summary>
    public class ButtonInfo
    {
        public string ButtonText;
        public string ToolTipText;
        public Image Icon;
        /// <summary>
        /// Office's own click delegate type, so it can be hooked straight onto a button's Click
        /// event.
        /// </summary>
        public _CommandBarButtonEvents_ClickEventHandler ClickHandler;

        public ButtonInfo(string sButtonText, string sToolTipText, Image imgIcon, _CommandBarButtonEvents_ClickEventHandler ClickHandler)
        {
            ButtonText = sButtonText;
            ToolTipText = sToolTipText;
            Icon = imgIcon;
            this.ClickHandler = ClickHandler;
        }
    }
}
