using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	/// <summary>
	/// 应聘者的家庭成员（REC_FamilyRelation）。
	/// </summary>
	public partial class FamilyRelationDB : EntityDB
	{
		private static FamilyRelationDB s_instance;

		private FamilyRelationDB() : base("REC_FamilyRelation", "FID")
		{
		}

		public static FamilyRelationDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new FamilyRelationDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 人力资源部面试意见所附证件（按面试意见 FReviewExamID 成组）（REC_HRCertificate）。
	/// </summary>
	public partial class HRCertificateDB : EntityDB
	{
		private static HRCertificateDB s_instance;

		private HRCertificateDB() : base("REC_HRCertificate", "FReviewExamID")
		{
		}

		public static HRCertificateDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HRCertificateDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 人力资源初试评语（REC_HRInitCmt）。
	/// </summary>
	public partial class HRInitCmtDB : EntityDB
	{
		private static HRInitCmtDB s_instance;

		private HRInitCmtDB() : base("REC_HRInitCmt", "FID")
		{
		}

		public static HRInitCmtDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HRInitCmtDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 总经理审批意见（rec_interviewopinion_ceoapprove）。
	/// </summary>
	public partial class IOCEOApproveDB : EntityDB
	{
		private static IOCEOApproveDB s_instance;

		private IOCEOApproveDB() : base("rec_interviewopinion_ceoapprove", "FID")
		{
		}

		public static IOCEOApproveDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IOCEOApproveDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 人力资源部面试意见（REC_InterviewOpinion_HRDept）。
	/// </summary>
	public partial class IOHRDeptDB : EntityDB
	{
		private static IOHRDeptDB s_instance;

		private IOHRDeptDB() : base("REC_InterviewOpinion_HRDept", "FID")
		{
		}

		public static IOHRDeptDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IOHRDeptDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 人力资源初试意见（REC_InterviewOpinion_HRInit）。
	/// </summary>
	public partial class IOHRInitDB : EntityDB
	{
		private static IOHRInitDB s_instance;

		private IOHRInitDB() : base("REC_InterviewOpinion_HRInit", "FID")
		{
		}

		public static IOHRInitDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IOHRInitDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 办公室主任意见（REC_InterviewOpinion_OfficeDrt）。
	/// </summary>
	public partial class IOOfficeDrtDB : EntityDB
	{
		private static IOOfficeDrtDB s_instance;

		private IOOfficeDrtDB() : base("REC_InterviewOpinion_OfficeDrt", "FID")
		{
		}

		public static IOOfficeDrtDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IOOfficeDrtDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 报到意见（REC_InterviewOpinion_Register）。
	/// </summary>
	public partial class IORegisterDB : EntityDB
	{
		private static IORegisterDB s_instance;

		private IORegisterDB() : base("REC_InterviewOpinion_Register", "FID")
		{
		}

		public static IORegisterDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IORegisterDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 相关部门意见（REC_InterviewOpinion_RelateDept）。
	/// </summary>
	public partial class IORelateDeptDB : EntityDB
	{
		private static IORelateDeptDB s_instance;

		private IORelateDeptDB() : base("REC_InterviewOpinion_RelateDept", "FID")
		{
		}

		public static IORelateDeptDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IORelateDeptDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 用人部门意见（REC_InterviewOpinion_UserDept）。
	/// </summary>
	public partial class IOUserDeptDB : EntityDB
	{
		private static IOUserDeptDB s_instance;

		private IOUserDeptDB() : base("REC_InterviewOpinion_UserDept", "FID")
		{
		}

		public static IOUserDeptDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new IOUserDeptDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘总结（REC_RecruitSummary）。
	/// </summary>
	public partial class RecruitSummaryDB : EntityDB
	{
		private static RecruitSummaryDB s_instance;

		private RecruitSummaryDB() : base("REC_RecruitSummary", "ID")
		{
		}

		public static RecruitSummaryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RecruitSummaryDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 录用审批表（REC_ReviewExam）。
	/// </summary>
	public partial class ReviewExamDB : EntityDB
	{
		private static ReviewExamDB s_instance;

		private ReviewExamDB() : base("REC_ReviewExam", "FID")
		{
		}

		public static ReviewExamDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ReviewExamDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘需求申请（REC_ReqApplication）。
	/// </summary>
	public partial class ReqApplicationDB : EntityDB
	{
		private static ReqApplicationDB s_instance;

		private ReqApplicationDB() : base("REC_ReqApplication", "ID")
		{
		}

		public static ReqApplicationDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ReqApplicationDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 人力资源计划（REC_HRPlan）。
	/// </summary>
	public partial class HRPlanDB : EntityDB
	{
		private static HRPlanDB s_instance;

		private HRPlanDB() : base("REC_HRPlan", "ID")
		{
		}

		public static HRPlanDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HRPlanDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 人力资源计划的岗位（REC_HRPlanPosition）。
	/// </summary>
	public partial class HRPlanPositionDB : EntityDB
	{
		private static HRPlanPositionDB s_instance;

		private HRPlanPositionDB() : base("REC_HRPlanPosition", "ID")
		{
		}

		public static HRPlanPositionDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HRPlanPositionDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 应聘者的面试（应聘职位）（REC_InterView）。
	/// </summary>
	public partial class InterViewDB : EntityDB
	{
		private static InterViewDB s_instance;

		private InterViewDB() : base("REC_InterView", "ID")
		{
		}

		public static InterViewDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new InterViewDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘活动（REC_RecruitActivity）。
	/// </summary>
	public partial class RecruitActivityDB : EntityDB
	{
		private static RecruitActivityDB s_instance;

		private RecruitActivityDB() : base("REC_RecruitActivity", "ID")
		{
		}

		public static RecruitActivityDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RecruitActivityDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘渠道（REC_RecruitChannel）。
	/// </summary>
	public partial class RecruitChannelDB : EntityDB
	{
		private static RecruitChannelDB s_instance;

		private RecruitChannelDB() : base("REC_RecruitChannel", "ID")
		{
		}

		public static RecruitChannelDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RecruitChannelDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘计划（REC_RecruitPlan）。
	/// </summary>
	public partial class RecruitPlanDB : EntityDB
	{
		private static RecruitPlanDB s_instance;

		private RecruitPlanDB() : base("REC_RecruitPlan", "ID")
		{
		}

		public static RecruitPlanDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RecruitPlanDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘职位（REC_RecruitPosition）。
	/// </summary>
	public partial class RecruitPositionDB : EntityDB
	{
		private static RecruitPositionDB s_instance;

		private RecruitPositionDB() : base("REC_RecruitPosition", "ID")
		{
		}

		public static RecruitPositionDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RecruitPositionDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 需求职位（REC_ReqPosition）。
	/// </summary>
	public partial class ReqPositionDB : EntityDB
	{
		private static ReqPositionDB s_instance;

		private ReqPositionDB() : base("REC_ReqPosition", "ID")
		{
		}

		public static ReqPositionDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ReqPositionDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 招聘需求任务（REC_ReqRecruit）。
	/// </summary>
	public partial class ReqRecruitDB : EntityDB
	{
		private static ReqRecruitDB s_instance;

		private ReqRecruitDB() : base("REC_ReqRecruit", "ID")
		{
		}

		public static ReqRecruitDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ReqRecruitDB();
				return s_instance;
			}
		}
	}
}
