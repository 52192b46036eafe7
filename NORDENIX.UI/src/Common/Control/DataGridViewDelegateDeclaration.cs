using System.Data;

namespace NORDENIX.UI.Common.Control
{
	/// <summary>
	/// 於 DataGridView 內, 雙擊時執行
	/// </summary>
	/// <param name="dataRow">被雙擊的資料列</param>
	public delegate void DataRowDoubleClicked(DataRow dataRow);

	/// <summary>
	/// 於 DataGridView 內, 更改數值時執行
	/// </summary>
	/// <param name="dataRow">被更改數值的資料列</param>
	/// <param name="rowIndex">被雙擊的資料列 Row Index</param>
	public delegate void DataCellValueChanged(DataRow dataRow, int rowIndex);
}
