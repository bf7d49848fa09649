using System.Globalization;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// IDbSetting 数据库的配置信息
	/// </summary>
	public interface IDbSetting
	{
		/// <summary>
		/// 数据库连接字符串
		/// </summary>
		string ConnectionString
		{
			// Implementations may read this lazily, so a missing setting can surface as an
			// exception on first access.
			get;
		}

		/// <summary>
		/// 数据库类型
		/// </summary>
		DbServerType DbServerType
		{
			get;
		}

		/// <summary>
		/// 元数据库连接字符串
		/// </summary>
		string RepositoryConnString
		{
			get;
		}

		/// <summary>
		/// 语言设置
		/// </summary>
		CultureInfo CultureInfo
		{
			get;
		}
	}
}
