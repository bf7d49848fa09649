using System;
using System.Collections;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 活动实例与其新建分配的信息（分配 Id → WfResource），交给调用者选择处理人
	/// </summary>
	[Serializable]
	public class AcitivityInstanceInfor
	{
		public AcitivityInstanceInfor(string activityDefId, string activityInstId, Hashtable assignments)
		{
			this.ActivityDefId = activityDefId;
			this.ActivityInstId = activityInstId;
			this.Assignment = assignments;
		}

		public string ActivityDefId { get; }

		public string ActivityInstId { get; }

		/// <summary>分配 Id → WfResource</summary>
		public Hashtable Assignment { get; }
	}
}
