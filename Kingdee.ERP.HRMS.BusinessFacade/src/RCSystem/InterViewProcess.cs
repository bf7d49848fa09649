using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// 面试流程中的一步（REC_InterViewProcess）：某次面试（InterviewID）的第 Sequence 轮，由面试官
	/// （Interviewer，员工 ID）在 InterviewDate 面试，记下笔试成绩、面试成绩、评价等级与评语、状态。
	/// 以无参构造的实例在 Save 时新增，由数据行得到的实例在 Save 时更新该行。
	/// </summary>
	public class InterViewProcess
	{
		private bool _isNullInstance;
		private DataRow _valueCache;

		private Guid _id;
		private Guid _interviewid;
		private int _sequence;
		private Guid _interviewer;
		private DateTime _interviewdate;
		private decimal _score;
		private decimal _interviewscore;
		private Guid _gradeid;
		private int _grade;
		private string _remark = "";
		private int _status;
		private string _viewplace = "";

		public InterViewProcess()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// 按 ID 取一轮面试，Save 时更新该行。
		/// </summary>
		public InterViewProcess(Guid id) : this(InterViewProcessDB.Instance.GetEntityData(id.ToString()).Rows[0])
		{
		}

		private InterViewProcess(DataRow row)
		{
			_valueCache = row;
			_id = DbUtils.GetGuidValue(row["ID"]);
			_interviewid = DbUtils.GetGuidValue(row["InterviewID"]);
			_sequence = DbUtils.GetInt32Value(row["Sequence"]);
			_interviewer = DbUtils.GetGuidValue(row["Interviewer"]);
			_interviewdate = DbUtils.GetDateTimeValue(row["InterviewDate"]);
			_score = DbUtils.GetDecimalValue(row["Score"]);
			_interviewscore = DbUtils.GetDecimalValue(row["InterviewScore"]);
			_gradeid = DbUtils.GetGuidValue(row["GradeID"]);
			_grade = DbUtils.GetInt32Value(row["Grade"]);
			_remark = DbUtils.GetStringValue(row["Remark"]);
			_status = DbUtils.GetInt32Value(row["Status"]);
			_viewplace = DbUtils.GetStringValue(row["ViewPlace"]);
		}

		#region 属性
		public Guid ID { get { return _id; } set { _id = value; } }
		public Guid InterviewID { get { return _interviewid; } set { _interviewid = value; } }
		public int Sequence { get { return _sequence; } set { _sequence = value; } }
		/// <summary>面试官（员工 ID）</summary>
		public Guid Interviewer { get { return _interviewer; } set { _interviewer = value; } }
		public DateTime InterviewDate { get { return _interviewdate; } set { _interviewdate = value; } }
		/// <summary>笔试成绩</summary>
		public decimal Score { get { return _score; } set { _score = value; } }
		/// <summary>面试成绩</summary>
		public decimal InterviewScore { get { return _interviewscore; } set { _interviewscore = value; } }
		/// <summary>评价等级（rec_code_appraisegrade 的 ID）</summary>
		public Guid GradeID { get { return _gradeid; } set { _gradeid = value; } }
		public int Grade { get { return _grade; } set { _grade = value; } }
		public string Remark { get { return _remark; } set { _remark = value; } }
		public int Status { get { return _status; } set { _status = value; } }
		/// <summary>面试地点</summary>
		public string ViewPlace { get { return _viewplace; } set { _viewplace = value; } }
		/// <summary>
		/// 这一轮的通过情况（导入面试结果时的文字）：“未通过”为 4（通知结果，不再继续），“通过”为 3（继续下一轮），“暂定”为 6，
		/// 其他为 0（新建）；状态取自面试记录页面的三种结果（推断：该页面把继续记为 3、通知记为 4、暂定记为 6）。
		/// </summary>
		public string StatusString
		{
			get { return _status == 3 ? "通过" : _status == 4 ? "未通过" : _status == 6 ? "暂定" : ""; }
			set
			{
				string statusText = value ?? "";
				_status = statusText.IndexOf("未通过") >= 0 ? 4 : statusText.IndexOf("通过") >= 0 ? 3 : statusText.IndexOf("暂定") >= 0 ? 6 : 0;
			}
		}
		/// <summary>面试时间：即 InterviewDate（含时刻）</summary>
		public DateTime ViewTime { get { return _interviewdate; } set { _interviewdate = value; } }
		#endregion

		#region 保存、删除
		public void Save()
		{
			if (_isNullInstance)
			{
				DataTable table = InterViewProcessDB.Instance.EmptyTable;
				DataRow row = table.NewRow();
				CopyTo(row);
				table.Rows.Add(row);
				InterViewProcessDB.Instance.Save(table);
				_valueCache = row;
				_isNullInstance = false;
			}
			else
			{
				CopyTo(_valueCache);
				InterViewProcessDB.Instance.Save(_valueCache.Table);
			}
		}

		public void Delete()
		{
			InterViewProcessDB.Instance.Delete(_id.ToString());
		}

		private void CopyTo(DataRow row)
		{
			row["ID"] = DbUtils.GetNullValue(_id);
			row["InterviewID"] = DbUtils.GetNullValue(_interviewid);
			row["Sequence"] = _sequence;
			row["Interviewer"] = DbUtils.GetNullValue(_interviewer);
			row["InterviewDate"] = DbUtils.GetNullValue(_interviewdate);
			row["Score"] = _score;
			row["InterviewScore"] = _interviewscore;
			row["GradeID"] = DbUtils.GetNullValue(_gradeid);
			row["Grade"] = _grade;
			row["Remark"] = DbUtils.GetNullValue(_remark);
			row["Status"] = _status;
			row["ViewPlace"] = DbUtils.GetNullValue(_viewplace);
		}
		#endregion

		#region 查询
		/// <summary>
		/// 面试的第 sequence 轮；还没有这一轮时，返回一个未保存的新实例（面试与轮次已填好）。
		/// </summary>
		public static InterViewProcess GetInterViewProcess(string viewID, int sequence)
		{
			DataTable dt = InterViewProcessDB.GetProcess(viewID, sequence);
			if (dt.Rows.Count > 0)
				return new InterViewProcess(dt.Rows[0]);
			InterViewProcess process = new InterViewProcess();
			process.ID = Guid.NewGuid();
			process.InterviewID = new Guid(viewID);
			process.Sequence = sequence;
			return process;
		}

		/// <summary>面试的各轮，按轮次排序。</summary>
		public static DataTable GetTableList(string viewID)
		{
			return InterViewProcessDB.GetTableList(viewID);
		}

		/// <summary>面试的最大轮次；还没有任何一轮时为 0。</summary>
		public static int GetMaxSequence(string viewID)
		{
			return InterViewProcessDB.GetMaxSequence(viewID);
		}

		/// <summary>第 sequence 轮之后的各轮改为状态 status。</summary>
		public static void setNextProcessStatus(string viewID, int sequence, int status)
		{
			InterViewProcessDB.SetStatusAfter(viewID, sequence, status);
		}

		/// <summary>
		/// 在第 sequence 轮插入（"Add"：该轮及以后各轮后移一位）或删除（"Delete"：以后各轮前移一位）后重排轮次。
		/// </summary>
		public static void UpdateSequenceForAddOrDeleteAction(string actionType, string sequence, string viewID)
		{
			int seq = int.Parse(sequence);
			if (string.Compare(actionType, "Add", true) == 0)
				InterViewProcessDB.ShiftSequence(viewID, seq, false, 1);
			else if (string.Compare(actionType, "Delete", true) == 0)
				InterViewProcessDB.ShiftSequence(viewID, seq, true, -1);
		}

		public static void DeleteAllInterViewProcess(Guid viewID)
		{
			InterViewProcessDB.DeleteAll(viewID);
		}

		/// <summary>各轮面试官的姓名，以逗号分隔。</summary>
		public static string GetCheckNames(string viewID)
		{
			StringBuilder names = new StringBuilder();
			foreach (DataRow row in InterViewProcessDB.GetInterviewerNames(viewID).Rows)
			{
				string name = DbUtils.GetStringValue(row["Name"]);
				if (name.Length == 0)
					continue;
				if (names.Length > 0)
					names.Append(",");
				names.Append(name);
			}
			return names.ToString();
		}

		/// <summary>员工的登录用户；没有时为 Guid.Empty。</summary>
		public static Guid GetUserIdByEmID(Guid emID)
		{
			return InterViewProcessDB.GetUserIdByEmID(emID);
		}

		/// <summary>等级名称对应的评价等级；没有时为 Guid.Empty。</summary>
		public static Guid GetGradeID(string gradeName)
		{
			return InterViewProcessDB.GetGradeID(gradeName);
		}

		/// <summary>这一轮面试的应聘者、职位与面试时间（ApplicantName、PositionName、InterviewDate、Sequence）。</summary>
		public static Hashtable GetInterViewInforByProcessID(Guid processID)
		{
			Hashtable items = new Hashtable();
			DataTable dt = InterViewProcessDB.GetProcessInfor(processID);
			if (dt.Rows.Count > 0)
			{
				DataRow row = dt.Rows[0];
				items["ApplicantName"] = DbUtils.GetStringValue(row["ApplicantName"]);
				items["PositionName"] = DbUtils.GetStringValue(row["PositionName"]);
				items["InterviewDate"] = DbUtils.GetDateTimeValue(row["InterviewDate"]);
				items["Sequence"] = DbUtils.GetInt32Value(row["Sequence"]);
			}
			return items;
		}

		/// <summary>通知正文中这一轮面试的说明：应聘者、职位、轮次、面试时间（HTML，以 &lt;br&gt; 分行）。</summary>
		public static string GetProcessInforForSendNotice(Guid processID)
		{
			Hashtable items = GetInterViewInforByProcessID(processID);
			if (items.Count == 0)
				return "";
			StringBuilder sb = new StringBuilder();
			sb.Append("应聘者：").Append(items["ApplicantName"]).Append("<br>");
			sb.Append("应聘职位：").Append(items["PositionName"]).Append("<br>");
			sb.Append("面试轮次：").Append(items["Sequence"]).Append("<br>");
			sb.Append("面试时间：").Append(((DateTime)items["InterviewDate"]).ToString("yyyy-MM-dd HH:mm")).Append("<br>");
			return sb.ToString();
		}

		/// <summary>这一轮的面试官的登录用户（没有登录用户时为空表）。</summary>
		public static ArrayList GetReceiverListByProcessID(Guid processID)
		{
			ArrayList receivers = new ArrayList();
			DataTable dt = InterViewProcessDB.Instance.GetEntityData(processID.ToString());
			if (dt.Rows.Count > 0)
			{
				Guid userID = GetUserIdByEmID(DbUtils.GetGuidValue(dt.Rows[0]["Interviewer"]));
				if (userID != Guid.Empty)
					receivers.Add(userID);
			}
			return receivers;
		}
		#endregion
	}
}
