using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 活动参与人的工具：参与人按引擎的规则（WfResourceManager：职员、职位任职者、组织、关系）解析为用户；
	/// 流程可用的关系（HR 适配器 OrgManager 所解析的关系）。
	/// </summary>
	public static class ParticipantUtils
	{
		/// <summary>
		/// 活动参与人在流程实例中所指的用户（职员的用户）；isDistinct 为 true 时同一用户只列一次（推断）
		/// </summary>
		public static UserCollection GetUserList(ParticipantCollection participants, Activity activity, ProcessInstance processIns, bool isDistinct)
		{
			UserCollection users = new UserCollection();
			WfProcess process = WfFactory.GetWfProcess(processIns.Id.ToString());
			foreach (Participant participant in participants)
			{
				foreach (WfResource resource in WfResourceManager.GetResource(participant, process))
				{
					Guid employeeId = ProcessInstanceFactory.ToGuid(resource.Key);
					User[] employeeUsers = employeeId == Guid.Empty ? null : User.GetUserbyEmpid(employeeId);
					if (employeeUsers == null)
					{
						continue;
					}
					foreach (User user in employeeUsers)
					{
						if (!isDistinct || !users.Contains(user))
						{
							users.Add(user);
						}
					}
				}
			}
			return users;
		}

		/// <summary>
		/// 流程参与人可选的关系（Value 为向导所认的关系ID，向导把它转为关系类型 1–5：间接上级、本人、直接下级、直接上级、同事；
		/// Name、Name_CHT、Name_EN）；各考核类型（examType）相同（推断）
		/// </summary>
		public static DataTable GetRelationList(int examType)
		{
			DataTable dt = new DataTable("Relation");
			dt.Columns.Add("Value", typeof(string));
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Name_CHT", typeof(string));
			dt.Columns.Add("Name_EN", typeof(string));
			dt.Rows.Add("C9A07D08-CB67-4B46-889F-A87584746B80", "本人", "本人", "Self");
			dt.Rows.Add("5DB0E580-29A2-443C-BBBC-0AAE3EA11FA3", "直接上级", "直接上級", "Supervisor");
			dt.Rows.Add("25E3E848-464F-4C11-9803-0028C87CD8B7", "间接上级", "間接上級", "Indirect supervisor");
			dt.Rows.Add("14B611E3-F589-4302-8DEB-7A381E9E3A47", "直接下级", "直接下級", "Subordinate");
			dt.Rows.Add("2AEC7433-2597-4394-8DF5-417F739F1013", "同事", "同事", "Colleague");
			return dt;
		}
	}
}
