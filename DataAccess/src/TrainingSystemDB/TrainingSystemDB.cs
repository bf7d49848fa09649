using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingSystem：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingSystemDBInfo : ItemDB
	{
		public string GetRecommendInfo(Guid id)
		{
			return GetString("TR_TrainingSystem", id, "RecommendInfo");
		}

		public string GetMemo(Guid id)
		{
			return GetString("TR_TrainingSystem", id, "Memo");
		}

		public bool HasProject(Guid projectid)
		{
			return Exists("SELECT COUNT(*) FROM TR_TrainingSystem WHERE ActivityBaseID = ?", projectid);
		}

		public Guid GetProject(Guid id)
		{
			return GetGuid("TR_TrainingSystem", id, "ActivityBaseID");
		}

		public DataTable GetSystemList()
		{
			return Select("SELECT ID FROM TR_TrainingSystem");
		}

		public DataTable GetSystemList(string code)
		{
			return Select("SELECT ID FROM TR_TrainingSystem WHERE CompanyCode = ?", code);
		}
	}

	/// <summary>
	/// 更新 TR_TrainingSystem：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingSystemDBUpdate : ItemDB
	{
		public void SetRecommendInfo(Guid id, string value)
		{
			SetValue("TR_TrainingSystem", id, "RecommendInfo", value);
		}

		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_TrainingSystem", id, "Memo", value);
		}

		public Guid AddSystem(string subject, Guid categoryid, string code)
		{
			Guid projectid = ActivityBaseDBUpdate.AddProject(subject, categoryid, code);
			return Insert("TR_TrainingSystem", "ActivityBaseID", projectid, "CompanyCode", code);
		}

		public void DeleteSystem(Guid id)
		{
			Delete("TR_TrainingSystem", id);
		}

		public void DeleteSystem(Guid id, Guid projectid)
		{
			Delete("TR_TrainingSystem", id);
			ActivityBaseDBUpdate.DeleteProject(projectid);
		}
	}
}
