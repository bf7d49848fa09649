using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 员工的培训申请（HR_TR_TrainApplication）：OperaterID 为申请人；IsClassBuilded 与 FTrainClassID 为据此建立的课程。
	/// </summary>
	public class TrainApplicationDB : BaseDB
	{
		private static TrainApplicationDB s_instance;

		private TrainApplicationDB() : base("HR_TR_TrainApplication")
		{
		}

		public static TrainApplicationDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainApplicationDB();
				return s_instance;
			}
		}

		/// <summary>某员工的申请，再加页面的条件与排序。</summary>
		public static DataTable GetList(string empId, string condition, string sort)
		{
			return Select("SELECT * FROM HR_TR_TrainApplication WHERE OperaterID = ?" + ConditionAndSort(condition, sort, "ApplyDate DESC"), G("OperaterID", empId));
		}

		public static void UpdateStatus(string id, int status)
		{
			Run("UPDATE HR_TR_TrainApplication SET Status = ? WHERE ID = ?", P("Status", status), G("ID", id));
		}

		public static void UpdateIsClassBuilded(string id, int status)
		{
			Run("UPDATE HR_TR_TrainApplication SET IsClassBuilded = ? WHERE ID = ?", P("IsClassBuilded", status), G("ID", id));
		}

		public static void UpdateIsClassBuilded(string id, int status, Guid adviceClassId)
		{
			Run("UPDATE HR_TR_TrainApplication SET IsClassBuilded = ?, FTrainClassID = ? WHERE ID = ?", P("IsClassBuilded", status), P("FTrainClassID", adviceClassId), G("ID", id));
		}
	}
}
