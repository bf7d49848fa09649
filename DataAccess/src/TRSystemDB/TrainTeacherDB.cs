using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训讲师（HR_TR_TrainTeacher）。讲师类别是基础资料（HR_Base_Item，类的表为 HR_TR_TrainTeacher），
	/// 讲师与类别的关系在 HR_Base_ItemRef（FItemID 为类别，FRefID 为讲师 ID）；CtgyID 为讲师当前的类别。
	/// 讲师级别在 HR_TR_Code_TeacherLevel。
	/// </summary>
	public class TrainTeacherDB : BaseDB
	{
		private static TrainTeacherDB s_instance;

		private const string ListSql = @"SELECT HR_TR_TrainTeacher.*, HR_TR_TrainChannel.Name AS ChannelName, HR_Base_Item.FName AS CtgyName,
				HR_TR_Code_TeacherLevel.Description AS TeacherLevelName FROM HR_TR_TrainTeacher
				LEFT OUTER JOIN HR_TR_TrainChannel ON HR_TR_TrainChannel.ID = HR_TR_TrainTeacher.ChannelID
				LEFT OUTER JOIN HR_Base_Item ON HR_Base_Item.FItemID = HR_TR_TrainTeacher.CtgyID
				LEFT OUTER JOIN HR_TR_Code_TeacherLevel ON HR_TR_Code_TeacherLevel.ID = HR_TR_TrainTeacher.TeacherLevelID WHERE 1 = 1";

		private TrainTeacherDB() : base("HR_TR_TrainTeacher")
		{
		}

		public static TrainTeacherDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainTeacherDB();
				return s_instance;
			}
		}

		private static string Sort(string sort)
		{
			return " ORDER BY " + (sort != null && sort.Trim().Length > 0 ? sort : "HR_TR_TrainTeacher.Code");
		}

		/// <summary>编码是否已被另一讲师（ID 不同）使用。</summary>
		public static bool IsCodeExist(string id, string code)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainTeacher WHERE Code = ? AND ID <> ?", P("Code", code), G("ID", id)) > 0;
		}

		/// <summary>类别下的讲师。</summary>
		public static DataTable GetList(string parentid, string sort)
		{
			return Select(ListSql + " AND HR_TR_TrainTeacher.CtgyID = ?" + Sort(sort), G("CtgyID", parentid));
		}

		/// <summary>类别及其下级类别（代码以类别代码加"."开头）的讲师。</summary>
		public static DataTable GetAllList(string parentid, string sort)
		{
			return Select(ListSql + @" AND HR_TR_TrainTeacher.CtgyID IN (SELECT C.FItemID FROM HR_Base_Item C INNER JOIN HR_Base_Item R
					ON R.FItemID = ? WHERE C.FItemID = R.FItemID OR (C.FItemClassID = R.FItemClassID AND C.FNumber LIKE R.FNumber || '.%'))" + Sort(sort),
				G("FItemID", parentid));
		}

		public static DataTable GetAllList(string sort)
		{
			return Select(ListSql + Sort(sort));
		}

		public static DataTable GetListByTypeId(string typeId)
		{
			return Select(ListSql + " AND HR_TR_TrainTeacher.CtgyID = ?" + Sort(null), G("CtgyID", typeId));
		}

		/// <summary>机构的讲师。</summary>
		public static DataTable GetList(string channelId)
		{
			return Select(ListSql + " AND HR_TR_TrainTeacher.ChannelID = ?" + Sort(null), G("ChannelID", channelId));
		}

		/// <summary>某类机构的讲师。</summary>
		public static DataTable GetListByChannelType(string channelType)
		{
			return Select(ListSql + " AND HR_TR_TrainChannel.ChannelType = ?" + Sort(null), G("ChannelType", channelType));
		}

		public static string GetTeacherLevelName(Guid teacherLevelId, string cultureName)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Description FROM HR_TR_Code_TeacherLevel WHERE ID = ?", P("ID", teacherLevelId)));
		}

		/// <summary>讲师授课的活动班级及其总结：ActivityClassID, ClassName, PlanStartDate, PlanEndDate, RealBeginDate, RealEndDate, RealHours。</summary>
		public static DataTable GetTeacherEvaluteList(string teacherid)
		{
			return Select(@"SELECT AC.ID AS ActivityClassID, C.Name AS ClassName, AC.PlanStartDate, AC.PlanEndDate,
					S.RealBeginDate, S.RealEndDate, S.RealHours FROM HR_TR_ClassTeacher CT
					INNER JOIN HR_TR_TrainActivityClass AC ON AC.ID = CT.ClassID LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = AC.ClassID
					LEFT OUTER JOIN HR_TR_ClassSummary S ON S.ActivityClassID = AC.ID WHERE CT.TeacherID = ? ORDER BY AC.PlanStartDate DESC",
				G("TeacherID", teacherid));
		}

		/// <summary>讲师归入类别。</summary>
		public static void InsertRefTable(Guid itemID, Guid refID)
		{
			Run("INSERT INTO HR_Base_ItemRef (FItemID, FRefID) VALUES (?, ?)", P("FItemID", itemID), P("FRefID", refID.ToString()));
		}

		/// <summary>讲师改归入类别（去掉原有的类别关系）。</summary>
		public static void UpdateRefTable(Guid itemID, Guid refID)
		{
			Run(@"DELETE FROM HR_Base_ItemRef WHERE FRefID = ? AND FItemID IN (SELECT I.FItemID FROM HR_Base_Item I
					INNER JOIN HR_Base_ItemClass C ON C.FItemClassID = I.FItemClassID WHERE C.FSQLTableName = 'HR_TR_TrainTeacher')",
				P("FRefID", refID.ToString()));
			InsertRefTable(itemID, refID);
		}

		public static void DeleteRefTable(Guid itemID, Guid refID)
		{
			Run("DELETE FROM HR_Base_ItemRef WHERE FItemID = ? AND FRefID = ?", P("FItemID", itemID), P("FRefID", refID.ToString()));
		}

		/// <summary>该员工是否已是该类别的讲师。</summary>
		public static bool IsExistSameEmployee(Guid empID, Guid categoryID)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainTeacher WHERE EmployeeID = ? AND CtgyID = ?", P("EmployeeID", empID), P("CtgyID", categoryID)) > 0;
		}
	}
}
