using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动的通知消息（HR_TR_ActivityMsg：ID, Subject, Content, SMSFlag, SendFlag）与其短信接收人
	/// （HR_TR_ActivityMsgReceiver：ID, MsgID, ReceiverID, Type；接收人为员工、岗位或单位）。
	/// </summary>
	public class ActivityMsgDB : BaseDB
	{
		private static ActivityMsgDB s_instance;

		private ActivityMsgDB() : base("HR_TR_ActivityMsg")
		{
		}

		public static ActivityMsgDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ActivityMsgDB();
				return s_instance;
			}
		}

		public static DataTable GetList(string condition, string sort)
		{
			return Select("SELECT * FROM HR_TR_ActivityMsg WHERE 1 = 1" + ConditionAndSort(condition, sort, "Subject"));
		}

		public static void AddSMSReceiver(Guid activityMsgID, Guid receiverID, int type)
		{
			Run("INSERT INTO HR_TR_ActivityMsgReceiver (ID, MsgID, ReceiverID, Type) VALUES (?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("MsgID", activityMsgID), P("ReceiverID", receiverID), P("Type", type));
		}

		public static void ClearAllReceiver(Guid activityMsgID)
		{
			Run("DELETE FROM HR_TR_ActivityMsgReceiver WHERE MsgID = ?", P("MsgID", activityMsgID));
		}

		public void DeleteSMSReceiver(string id)
		{
			Run("DELETE FROM HR_TR_ActivityMsgReceiver WHERE MsgID = ?", G("MsgID", id));
		}

		/// <summary>消息的接收人：ReceiverID, Type, Name（员工、岗位或单位的名称）。</summary>
		public static DataTable GetSMSReceiverList(Guid msgId)
		{
			return Select(@"SELECT R.ReceiverID, R.Type, COALESCE(E.Name, POS.Name, U.Name) AS Name FROM HR_TR_ActivityMsgReceiver R
					LEFT OUTER JOIN HM_Employees E ON E.EM_ID = R.ReceiverID LEFT OUTER JOIN ORG_Position POS ON POS.ID = R.ReceiverID
					LEFT OUTER JOIN ORG_Unit U ON U.ID = R.ReceiverID WHERE R.MsgID = ?", P("MsgID", msgId));
		}

		/// <summary>
		/// 接收人表格各行（第三格为员工、岗位或单位的 ID）所指的在职员工的手机号（Mobile），去重、去空。
		/// </summary>
		public static DataTable GetReceiverList(System.Xml.XmlNodeList nodeList)
		{
			ArrayList ids = new ArrayList();
			System.Text.StringBuilder marks = new System.Text.StringBuilder();
			foreach (System.Xml.XmlNode node in nodeList)
			{
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				ids.Add(node.ChildNodes[2].InnerText.Trim());
			}
			if (ids.Count == 0)
				return Select("SELECT Mobile FROM HM_Employees WHERE 1 = 0");
			ArrayList all = new ArrayList();
			for (int i = 0; i < 3; i++)
				foreach (string id in ids)
					all.Add(G("ID" + all.Count, id));
			return Select(@"SELECT DISTINCT E.Mobile FROM HM_Employees E WHERE E.Status = 1 AND E.Mobile IS NOT NULL AND E.Mobile <> ''
					AND (E.EM_ID IN (" + marks + @")
					OR E.EM_ID IN (SELECT PE.EmID FROM ORG_Position_Employee PE WHERE PE.PositionID IN (" + marks + @"))
					OR E.EM_ID IN (SELECT PE.EmID FROM ORG_Position_Employee PE INNER JOIN ORG_Position POS ON POS.ID = PE.PositionID
						WHERE POS.UnitID IN (" + marks + ")))", all);
		}
	}
}
