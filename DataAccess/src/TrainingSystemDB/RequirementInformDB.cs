using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_RequirementInform, TR_RequirementInformDept：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class RequirementInformDBInfo : ItemDB
	{
		public DateTime GetStopTime(Guid id)
		{
			return GetDateTime("TR_RequirementInform", id, "StopTime");
		}

		public Guid GetFromDept(Guid id)
		{
			return GetGuid("TR_RequirementInform", id, "FromDept");
		}

		public Guid GetSender(Guid id)
		{
			return GetGuid("TR_RequirementInform", id, "Sender");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_RequirementInform", id, "Status");
		}

		public string GetCompanyCode(Guid id)
		{
			return GetString("TR_RequirementInform", id, "CompanyCode");
		}

		public Guid GetFromInformID(Guid id)
		{
			return GetGuid("TR_RequirementInform", id, "FromInformID");
		}

		public string GetName(Guid id)
		{
			return GetString("TR_RequirementInform", id, "Name");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_RequirementInform", id, "Content");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_RequirementInform", id, "StartTime");
		}

		public DateTime GetEndTime(Guid id)
		{
			return GetDateTime("TR_RequirementInform", id, "EndTime");
		}

		public bool HasDept(Guid informid, Guid deptid)
		{
			return Exists("SELECT COUNT(*) FROM TR_RequirementInformDept WHERE InformID = ? AND DeptID = ?", informid, deptid);
		}

		public DataTable GetInformList()
		{
			return Select("SELECT ID FROM TR_RequirementInform ORDER BY StartTime DESC");
		}

		public DataTable GetInformList(string code)
		{
			return Select("SELECT ID FROM TR_RequirementInform WHERE CompanyCode = ? ORDER BY StartTime DESC", code);
		}

		/// <summary>通知下达的部门（首列 DeptID）。</summary>
		public DataTable GetInformDepts(Guid id)
		{
			return Select("SELECT DeptID FROM TR_RequirementInformDept WHERE InformID = ?", id);
		}

		public Guid HasName(string name, string code)
		{
			return FirstID("SELECT ID FROM TR_RequirementInform WHERE Name = ? AND CompanyCode = ?", name, code);
		}
	}

	/// <summary>
	/// 更新 TR_RequirementInform, TR_RequirementInformDept：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class RequirementInformDBUpdate : ItemDB
	{
		public void SetEndTime(Guid id, DateTime value)
		{
			SetValue("TR_RequirementInform", id, "EndTime", value);
		}

		public void SetStopTime(Guid id, DateTime value)
		{
			SetValue("TR_RequirementInform", id, "StopTime", value);
		}

		public void SetFromDept(Guid id, Guid value)
		{
			SetValue("TR_RequirementInform", id, "FromDept", value);
		}

		public void SetSender(Guid id, Guid value)
		{
			SetValue("TR_RequirementInform", id, "Sender", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_RequirementInform", id, "Status", value);
		}

		public void SetName(Guid id, string value)
		{
			SetValue("TR_RequirementInform", id, "Name", value);
		}

		public void SetContent(Guid id, string value)
		{
			SetValue("TR_RequirementInform", id, "Content", value);
		}

		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_RequirementInform", id, "StartTime", value);
		}

		public Guid AddInform(string content, string code)
		{
			return Insert("TR_RequirementInform", "Content", content, "CompanyCode", code, "Status", (short)0);
		}

		/// <summary>把上级公司的通知复制给本公司（FromInformID 为原通知）。</summary>
		public void CopyInform(string content, DateTime startTime, DateTime endTime, DateTime stopTime, Guid fromDept, Guid sender, string code, Guid fromInformID)
		{
			Insert("TR_RequirementInform", "Content", content, "StartTime", startTime, "EndTime", endTime, "StopTime", stopTime,
				"FromDept", fromDept, "Sender", sender, "CompanyCode", code, "FromInformID", fromInformID, "Status", (short)0);
		}

		public void AddInformDept(Guid informid, Guid deptid)
		{
			Insert("TR_RequirementInformDept", "InformID", informid, "DeptID", deptid);
		}

		public void DeleteInform(Guid id)
		{
			Run("DELETE FROM TR_RequirementInformDept WHERE InformID = ?", id);
			Delete("TR_RequirementInform", id);
		}

		public void DeleteInformDept(Guid informid, Guid deptid)
		{
			Run("DELETE FROM TR_RequirementInformDept WHERE InformID = ? AND DeptID = ?", informid, deptid);
		}
	}
}
