using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 机构级次（ORG_UnitLevel：ID、Code、Name）。级次成树：下级的编码为上级编码加“.”加四位序号；
	/// 组织单元的 ORG_Unit.UnitLevel 指向其级次。
	/// </summary>
	public class OrganizationalUnitLevelDB : RowDB
	{
		public OrganizationalUnitLevelDB(Guid id) : base(id, "SELECT ID, Code, Name FROM ORG_UnitLevel WHERE ID = ?")
		{
		}

		/// <summary>
		/// 本级次的数据行；不存在时为 null。
		/// </summary>
		public DataRow LoadData()
		{
			return m_row;
		}

		/// <summary>
		/// 上级编码下一个未用的下级编码。
		/// </summary>
		private static string NextChildCode(string parentCode)
		{
			DataTable dt = Select("SELECT Code FROM ORG_UnitLevel WHERE Code LIKE ? AND length(Code) = ?",
				P("Code", parentCode + ".%"), P("Length", parentCode.Length + 5));
			int max = 0;
			foreach (DataRow row in dt.Rows)
			{
				int n;
				if (int.TryParse(row["Code"].ToString().Substring(parentCode.Length + 1), out n) && n > max)
					max = n;
			}
			return parentCode + "." + (max + 1).ToString("0000");
		}

		private static Guid Add(string code, string name)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_UnitLevel (ID, Code, Name) VALUES (?, ?, ?)", P("ID", id), P("Code", code), P("Name", name));
			return id;
		}

		/// <summary>
		/// 在上级之下新建级次。
		/// </summary>
		public static Guid Create(Guid parentId, string name)
		{
			OrganizationalUnitLevelDB parent = new OrganizationalUnitLevelDB(parentId);
			if (!parent.Exists)
				throw new DataAccessExcepiton("OrganizationalUnitLevel " + parentId + " does not exist.");
			return Add(NextChildCode(parent.GetString("Code")), name);
		}

		/// <summary>
		/// 在所选级次之后插入级次：新级次成为所选级次的下级，所选级次原有的下级移到新级次之下。
		/// </summary>
		public static Guid Insert(Guid selectedId, string name)
		{
			OrganizationalUnitLevelDB selected = new OrganizationalUnitLevelDB(selectedId);
			if (!selected.Exists)
				throw new DataAccessExcepiton("OrganizationalUnitLevel " + selectedId + " does not exist.");
			string code = selected.GetString("Code");
			string newCode = NextChildCode(code);
			DbUtils.RunCommand("UPDATE ORG_UnitLevel SET Code = ? || substring(Code from ?) WHERE Code LIKE ?",
				P("NewCode", newCode), P("Start", code.Length + 1), P("Code", code + ".%"));
			return Add(newCode, name);
		}

		public static void Update(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE ORG_UnitLevel SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		/// <summary>
		/// 删除级次及其所有下级。
		/// </summary>
		public static void Delete(string code)
		{
			DbUtils.RunCommand("DELETE FROM ORG_UnitLevel WHERE Code = ? OR Code LIKE ?", P("Code", code), P("Code2", code + ".%"));
		}

		/// <summary>
		/// 直接下级（ID、Code、Name），按编码排序。
		/// </summary>
		public static DataTable HasChildren(string code)
		{
			return Select("SELECT ID, Code, Name FROM ORG_UnitLevel WHERE Code LIKE ? AND length(Code) = ? ORDER BY Code",
				P("Code", code + ".%"), P("Length", code.Length + 5));
		}

		/// <summary>
		/// 所有级次（ID、Code、Name），按编码排序，根在前。
		/// </summary>
		public static DataTable GetOrgUnitLevelDataTable()
		{
			return Select("SELECT ID, Code, Name FROM ORG_UnitLevel ORDER BY Code");
		}

		public static bool ExistsName(string name)
		{
			return Count("SELECT COUNT(*) FROM ORG_UnitLevel WHERE Name = ?", P("Name", name)) > 0;
		}

		/// <summary>
		/// 属于该级次及其下级的在用组织单元（ID 列），按编码排序。
		/// </summary>
		public static DataTable GetAllOrgUnit(string code)
		{
			return Select(@"SELECT U.ID FROM ORG_Unit U INNER JOIN ORG_UnitLevel L ON L.ID = U.UnitLevel
					WHERE (L.Code = ? OR L.Code LIKE ?) AND U.StatusID = 1 ORDER BY U.Code",
				P("Code", code), P("Code2", code + ".%"));
		}
	}
}
