using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.LibraryDB
{
	/// <summary>
	/// 公式（HR_PUB_Formula：ID, Name, Content, Type, FRefObjectNameIDXml, FDesc）的读取。
	/// </summary>
	public class FormulaDBInfo
	{
		private const string SelectSql = "SELECT ID, Name, Content, Type, FRefObjectNameIDXml, FDesc FROM HR_PUB_Formula";

		public DataTable GetFormula(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE ID = ?", out dataTable, DbUtils.MakeGuidInParam("ID", id));
			return dataTable;
		}

		public DataTable List()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " ORDER BY Name", out dataTable);
			return dataTable;
		}

		public DataTable List(int type)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE Type = ? ORDER BY Name", out dataTable, DbUtils.MakeInt32InParam("Type", type));
			return dataTable;
		}

		public bool IsExist(string name)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_PUB_Formula WHERE Name = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 100));
			return DbUtils.GetInt32Value(o) > 0;
		}

		public bool IsExist(string name, int type)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_PUB_Formula WHERE Name = ? AND Type = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 100),
				DbUtils.MakeInt32InParam("Type", type));
			return DbUtils.GetInt32Value(o) > 0;
		}

		/// <summary>
		/// 已有的副本数：名称为“(…)”加原名称的公式个数。
		/// </summary>
		public int CountOfCopy(string name)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_PUB_Formula WHERE Name LIKE ?",
				DbUtils.MakeNVarCharInParam("Name", "(%)" + name, 110));
			return DbUtils.GetInt32Value(o);
		}
	}

	/// <summary>
	/// 公式的写入。
	/// </summary>
	public class FormulaDBUpdate
	{
		public Guid Insert(string name, string content, int type, string refObjectXml)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HR_PUB_Formula (ID, Name, Content, Type, FRefObjectNameIDXml) VALUES (?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("Name", name, 100),
				DbUtils.MakeTextInParam("Content", content),
				DbUtils.MakeInt32InParam("Type", type),
				DbUtils.MakeTextInParam("FRefObjectNameIDXml", refObjectXml));
			return id;
		}

		public void Update(Guid id, string name, string content, string refObjectXml)
		{
			DbUtils.RunCommand("UPDATE HR_PUB_Formula SET Name = ?, Content = ?, FRefObjectNameIDXml = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 100),
				DbUtils.MakeTextInParam("Content", content),
				DbUtils.MakeTextInParam("FRefObjectNameIDXml", refObjectXml),
				DbUtils.MakeGuidInParam("ID", id));
		}

		public void UpdateDesc(Guid id, string desc)
		{
			DbUtils.RunCommand("UPDATE HR_PUB_Formula SET FDesc = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("FDesc", desc, 500),
				DbUtils.MakeGuidInParam("ID", id));
		}

		public void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HR_PUB_Formula WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}
	}
}
