using System;
using System.Windows.Forms;

namespace ixvoTra.Rules
{
    /// <summary>
    /// Whether a key is held down now. There is no user32 here, so it is read through Windows Forms
    /// (Control.ModifierKeys): the Control keys are seen, without telling left from right; any other
    /// key, such as the Left arrow, reads as not pressed.
    /// </summary>
    internal static class Keyboard
    {
        public static bool GetKeyState(Keys key)
        {
            if (key == Keys.ControlKey || key == Keys.LControlKey || key == Keys.RControlKey)
                return (Control.ModifierKeys & Keys.Control) == Keys.Control;

            return false;
        }
    }
}
