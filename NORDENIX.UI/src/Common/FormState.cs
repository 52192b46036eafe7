using System.Windows.Forms;

namespace NORDENIX.UI.Common
{
	/// <summary>
	/// <see cref="Form"/> 輸入 <see cref="TextBox"/> 狀態
	/// </summary>
	public enum FormState
	{
		/// <summary>
		/// 新增
		/// </summary>
		New = 0,

		/// <summary>
		/// 修改
		/// </summary>
		Modify = 1,

		/// <summary>
		/// 查看(Read Only)
		/// </summary>
		View = 2,
	}
}
