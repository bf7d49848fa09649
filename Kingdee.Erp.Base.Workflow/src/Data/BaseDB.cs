namespace Kingdee.ERP.HRMS.Data
{
	/// <summary>
	/// 数据访问类的基类：每个子类给出它所读写的表名和主键名。
	/// Base of the workflow business tables' data-access classes (part 019): each names its table
	/// and primary key.
	/// </summary>
	public abstract class BaseDB
	{
		/// <summary>
		/// 表名
		/// </summary>
		public abstract string TableName { get; }

		/// <summary>
		/// 主键名
		/// </summary>
		public abstract string PrimaryKeyName { get; }
	}
}
