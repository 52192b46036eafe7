namespace NORDENIX.UI.WebSAMS
{
	/// <summary>
	/// 名稱來源
	/// </summary>
	public enum NameSource
	{
		/// <summary>
		/// 英文
		/// </summary>
		English = 0,

		/// <summary>
		/// 中文
		/// </summary>
		Chinese = 1,
	}
}
