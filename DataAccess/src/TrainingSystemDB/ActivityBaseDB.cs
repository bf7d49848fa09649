using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_ActivityBase, TR_ProjectPosition, TR_ProjectEmployee：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class ActivityBaseDBInfo : ItemDB
	{
		public string GetPurpose(Guid id)
		{
			return GetString("TR_ActivityBase", id, "Purpose");
		}

		public string GetSubject(Guid id)
		{
			return GetString("TR_ActivityBase", id, "Subject");
		}

		public Guid GetCategory(Guid id)
		{
			return GetGuid("TR_ActivityBase", id, "Category");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_ActivityBase", id, "Content");
		}

		/// <summary>项目指定的岗位（首列 PositionID）。</summary>
		public IDataReader GetPositions(Guid id)
		{
			return Reader("SELECT PositionID FROM TR_ProjectPosition WHERE ActivityBaseID = ?", id);
		}

		/// <summary>项目指定的人员（首列 EmployeeID）。</summary>
		public IDataReader GetEmployees(Guid id)
		{
			return Reader("SELECT EmployeeID FROM TR_ProjectEmployee WHERE ActivityBaseID = ?", id);
		}

		public bool HasProjectCategory(Guid itemid)
		{
			return Exists("SELECT COUNT(*) FROM TR_ActivityBase WHERE Category = ?", itemid);
		}

		/// <summary>公司（condition 为公司编码）内同名项目的 ID；没有时为 Guid.Empty。</summary>
		public Guid HasName(string name, string condition)
		{
			return FirstID("SELECT ID FROM TR_ActivityBase WHERE Subject = ? AND CompanyCode = ?", name, condition);
		}

		/// <summary>运行业务层拼好的查询语句。</summary>
		public DataTable GetDtItems(string sql)
		{
			return Select(sql);
		}
	}

	/// <summary>
	/// 更新 TR_ActivityBase, TR_ProjectPosition, TR_ProjectEmployee：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class ActivityBaseDBUpdate : ItemDB
	{
		public void SetPurpose(Guid id, string value)
		{
			SetValue("TR_ActivityBase", id, "Purpose", value);
		}

		public void SetSubject(Guid id, string value)
		{
			SetValue("TR_ActivityBase", id, "Subject", value);
		}

		public void SetCategory(Guid id, Guid value)
		{
			SetValue("TR_ActivityBase", id, "Category", value);
		}

		public void SetContent(Guid id, string value)
		{
			SetValue("TR_ActivityBase", id, "Content", value);
		}

		public void AddProjectPosition(Guid id, Guid positionid)
		{
			Insert("TR_ProjectPosition", "ActivityBaseID", id, "PositionID", positionid);
		}

		public void DeleteProjectPosition(Guid id, Guid positionid)
		{
			Run("DELETE FROM TR_ProjectPosition WHERE ActivityBaseID = ? AND PositionID = ?", id, positionid);
		}

		public void DeleteProjectPosition(Guid id)
		{
			Run("DELETE FROM TR_ProjectPosition WHERE ActivityBaseID = ?", id);
		}

		public void AddProjectEmployee(Guid id, Guid employeeid)
		{
			Insert("TR_ProjectEmployee", "ActivityBaseID", id, "EmployeeID", employeeid);
		}

		public void DeleteProjectEmployee(Guid id, Guid employeeid)
		{
			Run("DELETE FROM TR_ProjectEmployee WHERE ActivityBaseID = ? AND EmployeeID = ?", id, employeeid);
		}

		public void DeleteProjectEmployee(Guid id)
		{
			Run("DELETE FROM TR_ProjectEmployee WHERE ActivityBaseID = ?", id);
		}

		/// <summary>运行业务层拼好的更新语句。</summary>
		public void UpdateDtItems(string sql)
		{
			Run(sql);
		}

		/// <summary>新建培训项目（各活动单据引用的 TR_ActivityBase 行）。</summary>
		internal static Guid AddProject(string subject, Guid categoryid, string code)
		{
			return Insert("TR_ActivityBase", "Subject", subject, "Category", categoryid, "CompanyCode", code);
		}

		/// <summary>删除培训项目及其岗位、人员。</summary>
		internal static void DeleteProject(Guid projectid)
		{
			Run("DELETE FROM TR_ProjectPosition WHERE ActivityBaseID = ?", projectid);
			Run("DELETE FROM TR_ProjectEmployee WHERE ActivityBaseID = ?", projectid);
			Delete("TR_ActivityBase", projectid);
		}
	}
}
