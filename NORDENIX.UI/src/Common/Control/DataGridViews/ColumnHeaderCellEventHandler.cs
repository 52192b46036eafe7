/*
 * Declares an internal callback shape for column header cell events, receiving the sender and a
 * ColumnHeaderCellEventArgs.
 */
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.DataGridViews
{
	internal delegate void ColumnHeaderCellEventHandler(object sender, ColumnHeaderCellEventArgs e);
}
