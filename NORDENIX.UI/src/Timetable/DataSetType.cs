namespace NORDENIX.UI.Timetable
{
	/// <summary>
	/// 數據集合類型
	/// </summary>
	public enum DataSetType
	{
		/// <summary>
		/// Kinds of timetable dataset, either time blocks or allocation results.
		/// </summary>
		TimeBlock = 0,
		Allocation = 1,
	}
}
