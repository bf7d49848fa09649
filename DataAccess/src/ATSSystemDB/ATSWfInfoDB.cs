using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 考勤单据流程的公共数据访问：员工信息。
	/// </summary>
	public class ATSWfInfoDB
	{
		/// <summary>
		/// 员工信息（EM_ID, Code, Name, FCardID）；empIDs 为调用方拼好的带引号列表 'id1','id2'，逐个作为参数传入。
		/// </summary>
		public static DataTable GetEmployeeInfoByID(string empIDs)
		{
			ArrayList prams = new ArrayList();
			string marks = "";
			foreach (string part in empIDs.Split(new string[] { "','" }, StringSplitOptions.None))
			{
				string id = part.Trim().Trim('\'').Replace("''", "'");
				Guid empId;
				if (!Guid.TryParse(id, out empId))
					continue;
				marks += (marks.Length == 0 ? "?" : ", ?");
				prams.Add(DbUtils.MakeGuidInParam("EM_ID" + prams.Count, empId));
			}
			if (prams.Count == 0)
				marks = "NULL";
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT E.EM_ID, E.Code, E.Name, B.FCardID FROM HM_Employees E LEFT JOIN HR_ATS_BaseInfo B ON B.FEmpID = E.EM_ID " +
				"WHERE E.EM_ID IN (" + marks + ") ORDER BY E.Code",
				out dataTable, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return dataTable;
		}
			/// <summary>
		/// 单据主题及单据各行（四类考勤单据）的状态。
		/// </summary>
		public static void SetBatchBillStatus(Guid billID, int billStatus)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_BillSubject SET FStatus = ? WHERE FBillID = ?",
				DbUtils.MakeInt32InParam("FStatus", billStatus), DbUtils.MakeGuidInParam("FBillID", billID));
			for (int type = 1; type <= 4; type++)
				DbUtils.RunCommand("UPDATE " + ATSBill.TableOf(type) + " SET FStatus = ? WHERE FBillID = ?",
					DbUtils.MakeInt32InParam("FStatus", billStatus), DbUtils.MakeGuidInParam("FBillID", billID));
		}

		/// <summary>
		/// 流程实例的状态（T_WF_RunObject.FState，如 closed.completed）；实例不存在时为空串。
		/// </summary>
		public string ChkFlowCompleted(Guid procInst, Guid userID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FState FROM T_WF_RunObject WHERE lower(FKey) = lower(?)",
				DbUtils.MakeNVarCharInParam("FKey", procInst.ToString(), 36)));
		}

		/// <summary>
		/// 单据的各行（含 FSubBillID），并以 FInfoID 给出行的主键。
		/// </summary>
		public DataTable GetBatchBillList(string billID, string serviceType)
		{
			int type = ATSBill.ParseType(serviceType);
			DataTable dataTable = ATSBill.Select(type, "B.FBillID = ?", DbUtils.MakeGuidInParam("FBillID", new Guid(billID)));
			dataTable.Columns.Add("FInfoID", typeof(int));
			foreach (DataRow row in dataTable.Rows)
				row["FInfoID"] = row[ATSBill.KeyOf(type)];
			dataTable.AcceptChanges();
			return dataTable;
		}

		public void BindBizDataToMsg(Guid msgID, Guid subBillID)
		{
			DbUtils.RunCommand("DELETE FROM HR_ATS_MsgBizData WHERE FMsgID = ? AND FSubBillID = ?",
				DbUtils.MakeGuidInParam("FMsgID", msgID), DbUtils.MakeGuidInParam("FSubBillID", subBillID));
			DbUtils.RunCommand("INSERT INTO HR_ATS_MsgBizData (FMsgID, FSubBillID) VALUES (?, ?)",
				DbUtils.MakeGuidInParam("FMsgID", msgID), DbUtils.MakeGuidInParam("FSubBillID", subBillID));
		}

		/// <summary>
		/// 消息所带的子单据及其工作任务（FSubBillID, FAssignmentID, FProcInstID）；子单据未在流程中时任务为空。
		/// </summary>
		public DataTable GetAssignmentsByMsgID(Guid msgID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT M.FSubBillID, R.FAssignmentId AS FAssignmentID, R.FProcInstId AS FProcInstID FROM HR_ATS_MsgBizData M "
				+ "LEFT JOIN T_WF_RefBusinessObject R ON lower(R.FBOId) = lower(CAST(M.FSubBillID AS varchar(36))) WHERE M.FMsgID = ?",
				out dataTable, DbUtils.MakeGuidInParam("FMsgID", msgID));
			return dataTable;
		}

		/// <summary>
		/// 解除单据行的子单据与消息的绑定，返回其工作任务ID（没有时为 null）。
		/// </summary>
		public object DeleteBizDataFromMsg(int id, string serviceType)
		{
			int type = ATSBill.ParseType(serviceType);
			object subBillID = DbUtils.RunScalarCommand("SELECT FSubBillID FROM HR_ATS_SubBill WHERE FServiceType = ? AND FMainID = ?",
				DbUtils.MakeInt32InParam("FServiceType", type), DbUtils.MakeInt32InParam("FMainID", id));
			if (subBillID == null || subBillID is DBNull)
				return null;
			Guid subBill = (Guid)subBillID;
			object assignmentID = DbUtils.RunScalarCommand("SELECT FAssignmentId FROM T_WF_RefBusinessObject WHERE lower(FBOId) = lower(?)",
				DbUtils.MakeNVarCharInParam("FBOId", subBill.ToString(), 36));
			DbUtils.RunCommand("DELETE FROM HR_ATS_MsgBizData WHERE FSubBillID = ?", DbUtils.MakeGuidInParam("FSubBillID", subBill));
			return assignmentID is DBNull ? null : assignmentID;
		}

		/// <summary>
		/// 单据行存在且尚未审批完成（状态不为 5）时可删除。
		/// </summary>
		public bool CanDeleteBizData(int id, string serviceType)
		{
			int type = ATSBill.ParseType(serviceType);
			if (type == 0)
				return false;
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM " + ATSBill.TableOf(type) + " WHERE "
				+ ATSBill.KeyOf(type) + " = ? AND (FStatus IS NULL OR FStatus <> 5)", DbUtils.MakeInt32InParam("ID", id))) > 0;
		}

		/// <summary>
		/// 工作任务所绑定的业务对象改为该子单据。
		/// </summary>
		public void UpdateSubBillIDForAssignment(Guid subBillID, string assignmentID)
		{
			DbUtils.RunCommand("UPDATE T_WF_RefBusinessObject SET FBOId = ? WHERE FAssignmentId = ?",
				DbUtils.MakeNVarCharInParam("FBOId", subBillID.ToString(), 36), DbUtils.MakeNVarCharInParam("FAssignmentId", assignmentID, 36));
		}
	}
}
