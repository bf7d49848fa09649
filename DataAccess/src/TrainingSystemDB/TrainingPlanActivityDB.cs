using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingPlanActivity, TR_Attendee：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingPlanActivityDBInfo : ItemDB
	{
		/// <summary>培训项目（ActivityBase）对应的培训计划活动；没有时为 Guid.Empty。</summary>
		public Guid GetTrainingPlanID(Guid projectid)
		{
			return FirstID("SELECT ID FROM TR_TrainingPlanActivity WHERE ActivityBaseID = ? AND COALESCE(IsCopy, 0) = 0", projectid);
		}

		public decimal GetCost(Guid id)
		{
			return GetDecimal("TR_TrainingPlanActivity", id, "Cost");
		}

		public string GetAddress(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "Address");
		}

		public string GetInstructor(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "Instructor");
		}

		public string GetOrgan(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "Organ");
		}

		public short GetHasCertificate(Guid id)
		{
			return GetShort("TR_TrainingPlanActivity", id, "HasCertificate");
		}

		public short GetFromSource(Guid id)
		{
			return GetShort("TR_TrainingPlanActivity", id, "FromSource");
		}

		public short GetHasContract(Guid id)
		{
			return GetShort("TR_TrainingPlanActivity", id, "HasContract");
		}

		public Guid GetOrganizingDept(Guid id)
		{
			return GetGuid("TR_TrainingPlanActivity", id, "OrganizingDept");
		}

		public Guid GetOrganizingPrincipal(Guid id)
		{
			return GetGuid("TR_TrainingPlanActivity", id, "OrganizingPrincipal");
		}

		public string GetSummary(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "Summarys");
		}

		public DateTime GetSummarizedTime(Guid id)
		{
			return GetDateTime("TR_TrainingPlanActivity", id, "SummarizedTime");
		}

		public short GetUpPoint(Guid id)
		{
			return GetShort("TR_TrainingPlanActivity", id, "UpPoint");
		}

		public string GetUpMean(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "UpMean");
		}

		public string GetMemo(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "Memo");
		}

		public short GetHasSendEmp(Guid id)
		{
			return GetShort("TR_TrainingPlanActivity", id, "HasSendEmp");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_TrainingPlanActivity", id, "Status");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_TrainingPlanActivity", id, "StartTime");
		}

		public string GetCompanyCode(Guid id)
		{
			return GetString("TR_TrainingPlanActivity", id, "CompanyCode");
		}

		public DateTime GetEndTime(Guid id)
		{
			return GetDateTime("TR_TrainingPlanActivity", id, "EndTime");
		}

		public int GetDuration(Guid id)
		{
			return GetInt("TR_TrainingPlanActivity", id, "Duration");
		}

		public decimal GetBudget(Guid id)
		{
			return GetDecimal("TR_TrainingPlanActivity", id, "Budget");
		}

		public Guid GetProject(Guid id)
		{
			return GetGuid("TR_TrainingPlanActivity", id, "ActivityBaseID");
		}

		/// <summary>培训计划活动（业务副本除外），按开始时间。</summary>
		public DataTable GetPlanActivityList()
		{
			return Select("SELECT ID FROM TR_TrainingPlanActivity WHERE COALESCE(IsCopy, 0) = 0 ORDER BY StartTime");
		}

		public DataTable GetPlanActivityList(string code)
		{
			return Select("SELECT ID FROM TR_TrainingPlanActivity WHERE COALESCE(IsCopy, 0) = 0 AND CompanyCode = ? ORDER BY StartTime", code);
		}

		public DataTable GetPlanActivityList(string code, short status)
		{
			return Select("SELECT ID FROM TR_TrainingPlanActivity WHERE COALESCE(IsCopy, 0) = 0 AND CompanyCode = ? AND Status = ? ORDER BY StartTime", code, status);
		}

		public DataTable GetPlanActivityList(short status)
		{
			return Select("SELECT ID FROM TR_TrainingPlanActivity WHERE COALESCE(IsCopy, 0) = 0 AND Status = ? ORDER BY StartTime", status);
		}

		/// <summary>已总结（有总结时间）的培训计划活动。</summary>
		public DataTable GetSummaryList()
		{
			return Select("SELECT ID FROM TR_TrainingPlanActivity WHERE COALESCE(IsCopy, 0) = 0 AND SummarizedTime IS NOT NULL ORDER BY SummarizedTime");
		}

		public DataTable GetSummaryList(string code)
		{
			return Select("SELECT ID FROM TR_TrainingPlanActivity WHERE COALESCE(IsCopy, 0) = 0 AND SummarizedTime IS NOT NULL AND CompanyCode = ? ORDER BY SummarizedTime", code);
		}

		public bool HasProject(Guid projectid)
		{
			return Exists("SELECT COUNT(*) FROM TR_TrainingPlanActivity WHERE ActivityBaseID = ?", projectid);
		}
	}

	/// <summary>
	/// 更新 TR_TrainingPlanActivity, TR_Attendee：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingPlanActivityDBUpdate : ItemDB
	{
		public void SetCost(Guid id, decimal value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Cost", value);
		}

		public void SetAddress(Guid id, string value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Address", value);
		}

		public void SetInstructor(Guid id, string value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Instructor", value);
		}

		public void SetOrgan(Guid id, string value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Organ", value);
		}

		public void SetHasCertificate(Guid id, short value)
		{
			SetValue("TR_TrainingPlanActivity", id, "HasCertificate", value);
		}

		public void SetFromSource(Guid id, short value)
		{
			SetValue("TR_TrainingPlanActivity", id, "FromSource", value);
		}

		public void SetHasContract(Guid id, short value)
		{
			SetValue("TR_TrainingPlanActivity", id, "HasContract", value);
		}

		public void SetOrganizingDept(Guid id, Guid value)
		{
			SetValue("TR_TrainingPlanActivity", id, "OrganizingDept", value);
		}

		public void SetOrganizingPrincipal(Guid id, Guid value)
		{
			SetValue("TR_TrainingPlanActivity", id, "OrganizingPrincipal", value);
		}

		public void SetSummary(Guid id, string value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Summarys", value);
		}

		public void SetSummarizedTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingPlanActivity", id, "SummarizedTime", value);
		}

		public void SetUpPoint(Guid id, short value)
		{
			SetValue("TR_TrainingPlanActivity", id, "UpPoint", value);
		}

		public void SetUpMean(Guid id, string value)
		{
			SetValue("TR_TrainingPlanActivity", id, "UpMean", value);
		}

		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Memo", value);
		}

		public void SetHasSendEmp(Guid id, short value)
		{
			SetValue("TR_TrainingPlanActivity", id, "HasSendEmp", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Status", value);
		}

		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingPlanActivity", id, "StartTime", value);
		}

		public void SetEndTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingPlanActivity", id, "EndTime", value);
		}

		public void SetDuration(Guid id, int value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Duration", value);
		}

		public void SetBudget(Guid id, decimal value)
		{
			SetValue("TR_TrainingPlanActivity", id, "Budget", value);
		}

		public Guid AddPlan(string subject, Guid categoryid)
		{
			return AddPlan(null, subject, categoryid);
		}

		public Guid AddPlan(string code, string subject, Guid categoryid)
		{
			Guid projectid = ActivityBaseDBUpdate.AddProject(subject, categoryid, code);
			return AddPlan(code, projectid, (short)0, (short)0);
		}

		/// <summary>为已有培训项目建计划活动（导入）。</summary>
		public Guid AddPlan(string code, Guid projectid, short fromSource, short status)
		{
			return Insert("TR_TrainingPlanActivity", "ActivityBaseID", projectid, "CompanyCode", code, "FromSource", fromSource, "Status", status,
				"HasCertificate", (short)0, "HasContract", (short)0, "HasSendEmp", (short)0, "UpdateLog", 0, "IsCopy", 0);
		}

		public void DeletePlan(Guid id)
		{
			Run("DELETE FROM TR_Attendee WHERE TrainingPlanActivityID = ?", id);
			Delete("TR_TrainingPlanActivity", id);
		}

		public void DeletePlan(Guid id, Guid projectid)
		{
			DeletePlan(id);
			ActivityBaseDBUpdate.DeleteProject(projectid);
		}
	}
}
