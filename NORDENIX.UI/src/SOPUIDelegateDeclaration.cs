using NORDENIX.UI.Common;
using NORDENIX.UI.Common.Control;

namespace NORDENIX.UI
{
	/// <summary>
	/// <see cref="NORDENIX.UI.Common.BaseForm"/> 呼叫的委派, 用于當 Form 開啟/關閉時觸發, 注意只可用於 <see cref="NORDENIX.UI.Common.BaseForm"/>, 否則無效
	/// </summary>
	/// <param name="sender">呼叫的對象</param>
	/// <param name="e">格式化的事件內容</param>
	public delegate void FormActivatedDelegate(object sender, System.EventArgs e);

	/// <summary>
	/// <see cref="NORDENIX.UI.Common.BaseForm"/> 呼叫的委派, 用于當 Form 開啟/關閉時觸發, 注意只可用於 <see cref="NORDENIX.UI.Common.BaseForm"/>, 否則無效
	/// </summary>
	/// <param name="e">格式化的事件內容</param>
	public delegate void CustomFormActivatedDelegate(DataChangeEventArgs e);

	#region Form

	/// <summary>
	/// <see cref="NORDENIX.UI.Common.BaseForm"/> 呼叫的委派, 用于當 Form 關閉時執行
	/// </summary>
	/// <param name="sender">呼叫的對象</param>
	/// <param name="e">格式化的事件內容</param>
	public delegate void FormClosingDelegate(object sender, System.Windows.Forms.FormClosingEventArgs e);

	#endregion

	/// <summary>
	/// 資料異動狀態類型
	/// </summary>
	public enum DataChangeType
	{
		/// <summary>
		/// 無
		/// </summary>
		None = 0,

		/// <summary>
		/// SystemSetting
		/// </summary>
		SystemSetting = 1,

		/// <summary>
		/// StudentParticular
		/// </summary>
		StudentParticular = 2,

		/// <summary>
		/// SubjectInformation
		/// </summary>
		SubjectInformation = 3,

		/// <summary>
		/// TeacherConstraint
		/// </summary>
		TeacherConstraint = 4,

		/// <summary>
		/// StudentS3AcademicResult
		/// </summary>
		StudentS3AcademicResult = 5,

		/// <summary>
		/// StudentOption
		/// </summary>
		StudentOption = 6,

		/// <summary>
		/// SubjectGroupSetting
		/// </summary>
		SubjectGroupSetting = 7,

		/// <summary>
		/// SubjectGroupConstraint
		/// </summary>
		SubjectGroupConstraint = 8,

		/// <summary>
		/// TimeBlock
		/// </summary>
		TimeBlock = 9,

		/// <summary>
		/// AllocationOrder
		/// </summary>
		AllocationOrder = 10,

		/// <summary>
		/// AllocationResult
		/// </summary>
		AllocationResult = 11,

		/// <summary>
		/// TimeTable
		/// </summary>
		TimeTable = 12,
	}

	/// <summary>
	/// 資料異動變更觸發
	/// </summary>
	/// <param name="sender">呼叫的對象</param>
	/// <param name="e">格式化的事件內容</param>
	public delegate void DataChangeEventHandler(object sender, DataChangeEventArgs e);
}
