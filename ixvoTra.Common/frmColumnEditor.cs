using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// Edits the order and visibility of the search result columns. The arrays given to the
    /// constructor are changed in place on OK, so the caller packs them afterwards.
    /// </summary>
    public class frmColumnEditor : frmOrderedChecks
    {
        private string[] _asNames;
        private bool[] _abVisible;

        public frmColumnEditor(string[] asNames, bool[] abVisible)
            : base("frmColumnEditor", "Search result columns", "Check the columns to show and put them in order.", 130)
        {
            _asNames = asNames;
            _abVisible = abVisible;
            for (int i = 0; i < _asNames.Length && i < _abVisible.Length; i++)
            {
                clbItems.Items.Add(new ColumnEntry(_asNames[i], i), _abVisible[i]);
            }
            SelectFirst();
        }

        /// <summary>
        /// Comma-separated entries in display order, each "name:true|false", or the bare flag
        /// when the name is unknown (as in the default "true,true,true,true,true,true,false").
        /// </summary>
        public static string PackColumnsInfo(string[] asNames, bool[] abVisible)
        {
            List<string> lsEntries = new List<string>();
            for (int i = 0; i < asNames.Length && i < abVisible.Length; i++)
            {
                string sFlag = abVisible[i] ? "true" : "false";
                lsEntries.Add(string.IsNullOrEmpty(asNames[i]) ? sFlag : asNames[i] + ":" + sFlag);
            }
            return string.Join(",", lsEntries.ToArray());
        }

        /// <summary>
        /// Reverse of PackColumnsInfo. An entry without a name gives a null name; an empty text
        /// gives empty arrays.
        /// </summary>
        public static void UnpackColumnsInfo(string sColumnsInfo, out string[] asNames, out bool[] abVisible)
        {
            string[] asEntries = string.IsNullOrEmpty(sColumnsInfo) ? new string[0] : sColumnsInfo.Split(',');
            asNames = new string[asEntries.Length];
            abVisible = new bool[asEntries.Length];
            for (int i = 0; i < asEntries.Length; i++)
            {
                string sFlag = asEntries[i];
                int iColon = sFlag.LastIndexOf(':');
                if (iColon >= 0)
                {
                    asNames[i] = sFlag.Substring(0, iColon);
                    sFlag = sFlag.Substring(iColon + 1);
                }
                abVisible[i] = !string.Equals(sFlag.Trim(), "false", StringComparison.OrdinalIgnoreCase);
            }
        }

        protected override void OnOKClick(object sender, EventArgs e)
        {
            for (int i = 0; i < clbItems.Items.Count; i++)
            {
                _asNames[i] = (clbItems.Items[i] as ColumnEntry).sName;
                _abVisible[i] = clbItems.GetItemChecked(i);
            }
            DialogResult = DialogResult.OK;
        }

        private sealed class ColumnEntry
        {
            public string sName;
            public int iPosition;

            public ColumnEntry(string Name, int Position)
            {
                sName = Name;
                iPosition = Position;
            }

            public override string ToString()
            {
                return string.IsNullOrEmpty(sName) ? "Column " + (iPosition + 1) : sName;
            }
        }
    }
}
