/*
 * Button column whose cells are DataGridViewDisableButtonCell, so each cell can be disabled on its
 * own.
 */
using System.Windows.Forms;

namespace ixvoTra.Common
{
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
