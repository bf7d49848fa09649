using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 流程结束抄送者的类型（Wf_ProcessOverReceivers.ReceiverType）：引擎（WfProcess.SendMsgToReceivers）
	/// 按 1 岗位、2 职员发送，其余按节点（ReceiverID 为活动定义ID）发给处理过该节点的人。
	/// </summary>
	public enum ReceiverTypes
	{
		None = 0,
		Position = 1,
		Employee = 2,
		Node = 3,
		/// <summary>节点的处理人</summary>
		AssignedPerson = 4
	}

	/// <summary>
	/// 抄送条件（Wf_ProcessOverReceivers.Condition）：全部、审批通过、审批不通过；None 不抄送
	/// </summary>
	public enum Conditions
	{
		None = 0,
		Never = None,
		All = 1,
		Agree = 2,
		Pass = Agree,
		NotAgree = 3,
		Fail = NotAgree,
		Reject = NotAgree
	}

	/// <summary>
	/// 流程结束时的抄送者（Wf_ProcessOverReceivers）
	/// </summary>
	public class ProcessOverReceiver
	{
		private Guid m_id;
		private Guid m_processId;
		private Guid m_receiverId;
		private ReceiverTypes m_type;
		private Conditions m_condition;
		private int m_isCanView;

		private ProcessOverReceiver(DataRow row)
		{
			m_id = new Guid(row["ID"].ToString());
			m_processId = new Guid(row["ProcessID"].ToString());
			m_receiverId = new Guid(row["ReceiverID"].ToString());
			m_type = (ReceiverTypes)Convert.ToInt32(row["ReceiverType"]);
			m_condition = ToCondition(row["Condition"].ToString());
			m_isCanView = row["FIsCanViewBill"] == DBNull.Value ? 0 : Convert.ToInt32(row["FIsCanViewBill"]);
		}

		#region 属性
		public Guid ID
		{
			get { return m_id; }
		}

		public Guid ProcessID
		{
			get { return m_processId; }
		}

		/// <summary>
		/// 职员、岗位或活动定义的ID
		/// </summary>
		public Guid ReceiverID
		{
			get { return m_receiverId; }
		}

		public ReceiverTypes Type
		{
			get { return m_type; }
		}

		public Conditions Condition
		{
			get { return m_condition; }
		}

		/// <summary>
		/// 1 可查看单据，0 不可
		/// </summary>
		public int IsCanView
		{
			get { return m_isCanView; }
		}
		#endregion

		/// <summary>
		/// 引擎所读的条件文字：All、Agree、NoAgree
		/// </summary>
		private static string ToText(Conditions condition)
		{
			switch (condition)
			{
				case Conditions.All:
					return "All";
				case Conditions.Agree:
					return "Agree";
				case Conditions.NotAgree:
					return "NoAgree";
				default:
					return "None";
			}
		}

		private static Conditions ToCondition(string text)
		{
			switch (text)
			{
				case "All":
					return Conditions.All;
				case "Agree":
					return Conditions.Agree;
				case "NoAgree":
					return Conditions.NotAgree;
				default:
					return Conditions.None;
			}
		}

		public static void CreateRecord(Guid processId, Guid receiverId, ReceiverTypes type, Conditions condition)
		{
			CreateRecord(processId, receiverId, type, condition, 0);
		}

		/// <summary>
		/// 增加流程的抄送者
		/// </summary>
		/// <param name="isCanViewBill">1 可查看单据</param>
		public static void CreateRecord(Guid processId, Guid receiverId, ReceiverTypes type, Conditions condition, int isCanViewBill)
		{
			DbUtils.RunCommand(@"INSERT INTO Wf_ProcessOverReceivers (ID, ProcessID, ReceiverID, ReceiverType, Condition, FIsCanViewBill)
					VALUES (?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
				DbUtils.MakeVarCharInParam("ProcessID", processId.ToString(), 36),
				DbUtils.MakeVarCharInParam("ReceiverID", receiverId.ToString(), 36),
				DbUtils.MakeInt32InParam("ReceiverType", (int)type),
				DbUtils.MakeVarCharInParam("Condition", ToText(condition), 4000),
				DbUtils.MakeInt32InParam("FIsCanViewBill", isCanViewBill));
		}

		public static void DeleteRecord(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM Wf_ProcessOverReceivers WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 按ID取抄送者；不存在时为 null
		/// </summary>
		public static ProcessOverReceiver GetInstance(Guid id)
		{
			DataTable dt;
			DbUtils.RunSelectCommand("SELECT * FROM Wf_ProcessOverReceivers WHERE ID = ?", out dt, DbUtils.MakeGuidInParam("ID", id));
			return dt.Rows.Count == 0 ? null : new ProcessOverReceiver(dt.Rows[0]);
		}

		/// <summary>
		/// 流程的抄送者；没有时为 null
		/// </summary>
		public static ArrayList ListReceiversOfProcess(Guid processId)
		{
			DataTable dt;
			DbUtils.RunSelectCommand("SELECT * FROM Wf_ProcessOverReceivers WHERE ProcessID = ?", out dt,
				DbUtils.MakeVarCharInParam("ProcessID", processId.ToString(), 36));
			if (dt.Rows.Count == 0)
			{
				return null;
			}
			ArrayList list = new ArrayList();
			foreach (DataRow row in dt.Rows)
			{
				list.Add(new ProcessOverReceiver(row));
			}
			return list;
		}
	}
}
