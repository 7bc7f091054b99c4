// Stands in for Outlook's object model: the Office core command bars (Outlook 2003 toolbars) and the
// ribbon interfaces (Outlook 2007/2010), held in memory; the host program shows them and clicks them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoControlType
    {
        msoControlCustom = 0,
        msoControlButton = 1,
        msoControlEdit = 2,
        msoControlDropdown = 3,
        msoControlComboBox = 4,
        msoControlPopup = 10
    }

    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonWrapCaption = 14,
        msoButtonIconAndWrapCaptionBelow = 15
    }

    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    /// <summary>
    /// The command bars of one Explorer or Inspector window. Changed tells the host to redraw them.
    /// </summary>
    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> lstBars = new List<CommandBar>();

        public CommandBars()
        {
            // Only these two built-in bars exist, the menu bar holding a single Help popup and an
            // empty Standard bar, while Office offers many more built-in bars and controls.
            CommandBar oMenuBar = AddBar("Menu Bar", MsoBarPosition.msoBarMenuBar, true);
            oMenuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, false).Caption = "&Help";
            AddBar("Standard", MsoBarPosition.msoBarTop, true);
        }

        /// <summary>Host side: raised when a bar or control is added, removed, shown or hidden.</summary>
        public event EventHandler Changed;

        internal void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public int Count
        {
            get { lock (lstBars) return lstBars.Count; }
        }

        /// <summary>1-based index or the bar's name.</summary>
        public CommandBar this[object Index]
        {
            get
            {
                lock (lstBars)
                {
                    if (Index is string)
                    {
                        foreach (CommandBar oBar in lstBars)
                            if (string.Equals(oBar.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                                return oBar;
                        throw new ArgumentException("Command bar not found: " + Index);
                    }
                    return lstBars[Convert.ToInt32(Index) - 1];
                }
            }
        }

        public CommandBar ActiveMenuBar
        {
            get { return this["Menu Bar"]; }
        }

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            // MenuBar and Temporary are ignored, so a new bar never replaces the active menu bar
            // as Office does when MenuBar is true; a missing name becomes "Custom" plus the next
            // count.
            string sName = Name is string ? (string)Name : "Custom " + (Count + 1);
            MsoBarPosition ePosition = Position is MsoBarPosition ? (MsoBarPosition)Position : MsoBarPosition.msoBarTop;
            lock (lstBars)
            {
                foreach (CommandBar oBar in lstBars)
                    if (string.Equals(oBar.Name, sName, StringComparison.OrdinalIgnoreCase))
                        throw new ArgumentException("A command bar with this name already exists: " + sName);
            }
            CommandBar oNew = AddBar(sName, ePosition, false);
            OnChanged();
            return oNew;
        }

        public IEnumerator GetEnumerator()
        {
            return Snapshot().GetEnumerator();
        }

        internal CommandBar[] Snapshot()
        {
            lock (lstBars) return lstBars.ToArray();
        }

        internal void Remove(CommandBar oBar)
        {
            lock (lstBars) lstBars.Remove(oBar);
            OnChanged();
        }

        private CommandBar AddBar(string sName, MsoBarPosition ePosition, bool bBuiltIn)
        {
            CommandBar oBar = new CommandBar(this, sName, ePosition, bBuiltIn);
            lock (lstBars) lstBars.Add(oBar);
            return oBar;
        }
    }

    public class CommandBar
    {
        private readonly CommandBars oOwner;
        private bool bVisible;

        internal CommandBar(CommandBars Owner, string sName, MsoBarPosition ePosition, bool bBuiltIn)
        {
            oOwner = Owner;
            Name = sName;
            Position = ePosition;
            BuiltIn = bBuiltIn;
            bVisible = bBuiltIn;
            Enabled = true;
            Controls = new CommandBarControls(this);
        }

        internal CommandBars Owner { get { return oOwner; } }

        public string Name { get; set; }
        public MsoBarPosition Position { get; set; }
        public bool BuiltIn { get; private set; }
        public bool Enabled { get; set; }
        public CommandBarControls Controls { get; private set; }

        public bool Visible
        {
            get { return bVisible; }
            set
            {
                bVisible = value;
                if (oOwner != null)
                    oOwner.OnChanged();
            }
        }

        public void Delete()
        {
            if (oOwner != null)
                oOwner.Remove(this);
        }

        internal void OnChanged()
        {
            if (oOwner != null)
                oOwner.OnChanged();
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly CommandBar oBar;
        private readonly List<CommandBarControl> lstControls = new List<CommandBarControl>();

        internal CommandBarControls(CommandBar Bar)
        {
            oBar = Bar;
        }

        public int Count
        {
            get { lock (lstControls) return lstControls.Count; }
        }

        /// <summary>1-based index or the control's caption (the '&amp;' accelerator marks are ignored).</summary>
        public CommandBarControl this[object Index]
        {
            get
            {
                lock (lstControls)
                {
                    if (Index is string)
                    {
                        string sWanted = ((string)Index).Replace("&", "");
                        foreach (CommandBarControl oControl in lstControls)
                            if (string.Equals((oControl.Caption ?? "").Replace("&", ""), sWanted, StringComparison.OrdinalIgnoreCase))
                                return oControl;
                        throw new ArgumentException("Control not found: " + Index);
                    }
                    return lstControls[Convert.ToInt32(Index) - 1];
                }
            }
        }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            // Id, Parameter and Temporary are ignored, so an Id never adds a built-in control as
            // it does in Office; types other than button and popup get a plain CommandBarControl.
            MsoControlType eType = Type is MsoControlType ? (MsoControlType)Type : MsoControlType.msoControlButton;
            CommandBarControl oControl;
            if (eType == MsoControlType.msoControlPopup)
                oControl = new CommandBarPopup(oBar);
            else if (eType == MsoControlType.msoControlButton)
                oControl = new CommandBarButton(oBar);
            else
                oControl = new CommandBarControl(oBar, eType);
            lock (lstControls)
            {
                if (Before is int && (int)Before >= 1 && (int)Before <= lstControls.Count)
                    lstControls.Insert((int)Before - 1, oControl);
                else
                    lstControls.Add(oControl);
            }
            oBar.OnChanged();
            return oControl;
        }

        public IEnumerator GetEnumerator()
        {
            return Snapshot().GetEnumerator();
        }

        internal CommandBarControl[] Snapshot()
        {
            lock (lstControls) return lstControls.ToArray();
        }

        internal void Remove(CommandBarControl oControl)
        {
            lock (lstControls) lstControls.Remove(oControl);
            oBar.OnChanged();
        }
    }

    public class CommandBarControl
    {
        private string sCaption = "";
        private bool bVisible = true;
        private bool bEnabled = true;

        internal CommandBarControl(CommandBar Bar, MsoControlType eType)
        {
            Parent = Bar;
            Type = eType;
            Tag = "";
            TooltipText = "";
        }

        public CommandBar Parent { get; private set; }
        public MsoControlType Type { get; private set; }
        public string Tag { get; set; }
        public string TooltipText { get; set; }

        public string Caption
        {
            get { return sCaption; }
            set { sCaption = value ?? ""; Parent.OnChanged(); }
        }

        public bool Visible
        {
            get { return bVisible; }
            set { bVisible = value; Parent.OnChanged(); }
        }

        public bool Enabled
        {
            get { return bEnabled; }
            set { bEnabled = value; Parent.OnChanged(); }
        }

        public void Delete(object Temporary = null)
        {
            Parent.Controls.Remove(this);
        }

        /// <summary>
        /// Does nothing for plain controls, where Office runs the control's built-in command.
        /// </summary>
        public virtual void Execute()
        {
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        internal CommandBarButton(CommandBar Bar)
            : base(Bar, MsoControlType.msoControlButton)
        {
            Style = MsoButtonStyle.msoButtonAutomatic;
        }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonStyle Style { get; set; }
        public stdole.IPictureDisp Picture { get; set; }

        /// <summary>Raises Click, as a click on the button does.</summary>
        public override void Execute()
        {
            _CommandBarButtonEvents_ClickEventHandler handler = Click;
            if (handler == null)
                return;
            bool bCancelDefault = false;
            // CancelDefault is read by no one afterwards, since there is no built-in action to
            // cancel.
            handler(this, ref bCancelDefault);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup(CommandBar Bar)
            : base(Bar, MsoControlType.msoControlPopup)
        {
            CommandBar = new CommandBar(Bar.Owner, "", MsoBarPosition.msoBarPopup, false);
        }

        public CommandBar CommandBar { get; private set; }

        public CommandBarControls Controls
        {
            get { return CommandBar.Controls; }
        }
    }

    [ComVisible(true)]
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    [ComVisible(true)]
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    [ComVisible(true)]
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}
