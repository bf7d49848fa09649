using System.Data;
using System.Data.OleDb;

namespace Kingdee.ERP.HRMS.Data
{
	/// <summary>
	/// 用ACCESS实现的数据访问接口
	/// </summary>
	public interface IFileDB
	{
		/// <summary>
		/// 取数据库中指定表的元数据结构
		/// </summary>
		/// <returns>正常执行返回表元数据结构，异常时返回空</returns>
		DataTable getDBSchema(string xPath);

		/// <summary>
		/// 根据表名取数据库表的元数据结构
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <returns>正常执行返回记录集，异常时返回空</returns>
		DataTable getTableData(string xPath,string tableName);

		/// <summary>
		/// 执行数据操作命令
		/// </summary>
		/// <param name="command">命令</param>
		/// <returns>正常执行返回记录集，异常时返回空</returns>
		DataTable RunCommand(string xPath,string command);

		/// <summary>
		/// 执行非查询命令
		/// </summary>
		/// <param name="command">命令</param>
		/// <returns>正常执行返回记录集，异常时返回空</returns>
		int RunDDLCommand(string xPath,string command);

		/// <summary>
		/// 取连接
		/// </summary>
		/// <returns></returns>
		OleDbConnection getActiveConnection(string xPath);
	}

}
