/*
 * Exposes training-requirement feedback records and employee questionnaire members as light
 * objects that hold only an ID. Apart from ID, each property getter or setter creates a new
 * TrainingSystemDB info or update object and reads or writes the database on every access, so no
 * value is cached between calls. The static factories return null for Guid.Empty instead of
 * building an object. The count and add helpers delegate straight to the data layer.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 培训计划管理
	/// </summary>
	public class TrainingPlan
	{
		private Guid m_id;

		private TrainingPlan(Guid id)
		{
			m_id = id;
		}

		public TrainingPlanActivityCollection TrainingPlanActivitis
		{
			get {throw new Exception("To be supplied");}
		}

		public DateTime StartTime
		{
			get {throw new Exception("To be supplied");}
		}

		public DateTime EndTime
		{
			get {throw new Exception("To be supplied");}
		}

		public float Budget
		{
			get {throw new Exception("To be supplied");}
		}

		public int Code
		{
			get {throw new Exception("To be supplied");}
		}

		public static TrainingPlan GetTrainingPlan(Guid id)
		{
			throw new Exception("To be supplied");
		}

	}

	/// <summary>
	/// 需求反馈
	/// </summary>
	public class RequirementFeedback
	{
		/// <summary>
		/// The only state. Every other member reads or writes through the data layer using this ID.
		/// </summary>
		private Guid m_id;

		protected RequirementFeedback(Guid id)
		{
			m_id = id;
		}

		/// <summary>
		/// 编号
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 提交需求编号
		/// </summary>
		public Guid InformID
		{
			get 
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				// Creates a new DB info object on each access, and no result is kept.
				return db.GetDeptInformID(m_id);
			}
		}

		/// <summary>
		/// 反馈部门
		/// </summary>
		public Department Dept
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				// Looks up the department ID for this feedback and then loads the Department
				// object, so every access makes two lookups.
				return Department.GetDepartment(db.GetDeptID(m_id));
			}
		}

		/// <summary>
		/// 部门名称
		/// </summary>
		public string DeptName
		{
			get
			{
				// Reads Dept once into a local so the company and the name come from the same
				// object. For example, company "HQ" and department "Sales" give "HQ/Sales".
				Department dept = Dept;
				return dept.Company.Name + "/" + dept.Name;
			}
		}

		/// <summary>
		/// 负责人
		/// </summary>
		public string Principal
		{
			get
			{
				// Loads the department again on each call and returns its principal's name.
				return Dept.Principal.Name;
			}
		}

		/// <summary>
		/// 反馈时间
		/// </summary>
		public string SubmitTime
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				DateTime dt = db.GetSubmitTime(m_id);
				// When the stored time equals the value parsed from this literal, an empty string
				// is returned. Any other value is shown as a date only, in a year-month-day
				// pattern with Chinese unit characters.
				if (dt == DateTime.Parse("1900-01-01"))
					return "";
				else
					return dt.Date.ToString("yyyy年MM月dd日");
			}
		}

		/// <summary>
		/// 设置反馈时间
		/// </summary>
		public DateTime STime
		{
			set 
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				// Write-only. The value goes straight to the database, and SubmitTime reads it
				// back formatted.
				db.SetSubmitTime(m_id,value);
			}
		}

		/// <summary>
		/// 反馈状态
		/// 0-未提交
		/// 1-无需求
		/// 2-有需求
		/// </summary>
		public short FeedbackStatus
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				// Returns the stored code as it is, with no range check. Status and Number turn
				// codes other than 0, 1 and 2 into empty text.
				return db.GetFeedbackStatus(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetFeedbackStatus(m_id,value);
			}
		}

		/// <summary>
		/// 反馈状态描述
		/// </summary>
		public string Status
		{
			get
			{
				// Maps the codes 0, 1 and 2 to the matching labels, and any other value to an
				// empty string. Each call queries the status again.
				short status = FeedbackStatus;
				switch (status)
				{
					case 0 :
						return "未提交";
					case 1 :
						return "无需求";
					case 2 :
						return "有需求";
					default :
						return "";
				}
			}
		}

		/// <summary>
		/// 反馈信息条数
		/// </summary>
		public string Number
		{
			get
			{
				// Only status 2 counts rows. InformID and Dept are each fetched again, and the row
				// count of the activity list for that inform and department is returned as text.
				// Status 0 and 1 give "--", and other values give an empty string.
				short status = FeedbackStatus;
				switch (status)
				{
					case 0 :
						return "--";
					case 1 :
						return "--";
					case 2 :
						TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
						return db.GetRequirementActivityList(InformID,Dept.ID).Rows.Count.ToString();
					default :
						return "";
				}
			}
		}

		/// <summary>
		/// 反馈
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static RequirementFeedback GetRequirementFeedback(Guid id)
		{
			// Guid.Empty gives null. Any other ID is wrapped without checking that a record
			// exists.
			if (id == System.Guid.Empty)
				return null;
			return new RequirementFeedback(id);
		}

		/// <summary>
		/// 反馈
		/// </summary>
		/// <param name="informid"></param>
		/// <param name="deptid"></param>
		/// <returns></returns>
		public static RequirementFeedback GetRequirementFeedback(Guid informid,Guid deptid)
		{
			TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
			Guid id;
			// A Guid.Empty result from the lookup maps to null.
			id = db.GetFeedback(informid,deptid);
			if (id == System.Guid.Empty)
				return null;
			return new RequirementFeedback(id);
		}

		/// <summary>
		/// 获取反馈集
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static RequirementFeedbackCollection GetFeedbacks(Guid id)
		{
			TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
			// Hands the feedback list for this ID to the RequirementFeedbackCollection
			// constructor.
			return new RequirementFeedbackCollection(db.GetRequirementFeedbackList(id));
		}

	}

	/// <summary>
	/// 员工提交问卷
	/// </summary>
	public class EmpMember
	{
		/// <summary>
		/// Holds only the ID. Status reads and writes through the questionnaire data layer on each
		/// access.
		/// </summary>
		private Guid m_id;

		private EmpMember(Guid id)
		{
			m_id = id;
		}
		/// <summary>
		/// 编号
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
		}
		/// <summary>
		/// 状态
		/// None    = 0, 已接收到调查问卷
		/// Refused = 1, 已拒接
		/// Posted  = 2  已提交
		/// </summary>
		public EmpSubmitStatus Status
		{
			get 
			{
				EmpQuestionnaireDBInfo db = new EmpQuestionnaireDBInfo();
				// Enum.ToObject does not validate, so a stored number with no named member still
				// comes back as an EmpSubmitStatus value.
				return (EmpSubmitStatus)Enum.ToObject(typeof(EmpSubmitStatus),db.GetSubmitStatus(m_id));
			}
			set
			{
				EmpQuestionnaireDBUpdate db = new EmpQuestionnaireDBUpdate();
				// Stores the enum's underlying int value.
				db.SetSubmitStatus(m_id,(int)value);
			}
		}
		/// <summary>
		/// 获取员工一对象
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static EmpMember GetEmpMember(Guid id)
		{
			if (id == System.Guid.Empty)
				return null;

			return new EmpMember(id);
		}

		/// <summary>
		/// 添加员工信息
		/// </summary>
		/// <param name="empqid">培训调查问卷编号</param>
		/// <param name="empid">员工编号</param>
		/// <param name="type"></param>
		public static Guid AddEmpMember(Guid empqid,Guid empid,int type)
		{
			// Returns the ID the data layer gives for the new member record. The type is passed
			// through unchanged.
			EmpQuestionnaireDBUpdate db = new EmpQuestionnaireDBUpdate();
			return db.AddEmpMember(empqid,empid,type);
		}

		/// <summary>
		/// 获取员工数
		/// </summary>
		/// <returns></returns>
		public static int GetMembers(Guid empqid)
		{
			EmpQuestionnaireDBInfo db = new EmpQuestionnaireDBInfo();
			return db.GetMembers(empqid);
		}

		/// <summary>
		/// 根据类型获取员工数
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static int GetMembers(Guid empqid,int type)
		{
			// Same count as the one-argument overload, but filtered by the given type value.
			EmpQuestionnaireDBInfo db = new EmpQuestionnaireDBInfo();
			return db.GetMembers(empqid,type);
		}
		
	}

}
