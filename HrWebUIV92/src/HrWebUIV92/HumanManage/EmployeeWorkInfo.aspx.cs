/*
 * Shows and saves one employee's work information (position, company and department, superiors,
 * job level, service dates, probation, qualification review and salary standard) as a web page. On
 * first load it works out which fields the current user may see or edit and keeps those decisions
 * as ViewState flags. It then copies the employee record into text boxes, a drop-down and hidden
 * date fields. On the OK button it parses the hidden fields back, updates the record, writes
 * position and job-level history, saves the add-on input component and redirects to itself. A
 * Session flag carries the success message across that redirect.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls.Base;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// 员工工作信息
	/// </summary>
	public class EmployeeWorkInfo : KDBasePage
	{
		/// <summary>
		/// Values are only written through the setter as booleans, so the stored text is "True" or
		/// "False", which bool.Parse accepts; a missing or empty entry reads as false.
		/// </summary>
		protected bool IsPartTime
		{
			get
			{
				if (ViewState["IsPartTime"] == null || ViewState["IsPartTime"].ToString() == string.Empty)
				{
					return false;
				}
				return bool.Parse(ViewState["IsPartTime"].ToString());
			}
			set
			{
				ViewState["IsPartTime"] = value;
			}
		}
		/// <summary>
		/// Holds the current user's permission range codes joined by commas, as built in Page_Load;
		/// empty when the user has no ranges.
		/// </summary>
		protected string RangesCode
		{
			set { ViewState["RangesCode"] = value; }
			get
			{
				if (ViewState["RangesCode"] == null)
				{
					return string.Empty;
				}
				return ViewState["RangesCode"].ToString();
			}
		}

		/// <summary>
		/// A query-string fragment, "&amp;Enable=false" or "&amp;Enable=true", appended to the
		/// redirect URL after saving so the next load sees the same Enable request value; empty
		/// when the page was opened without one.
		/// </summary>
		protected string RightType
		{
			set { ViewState["RightType"] = value; }
			get
			{
				if (ViewState["RightType"] == null)
				{
					return string.Empty;
				}
				return ViewState["RightType"].ToString();
			}
		}

		/// <summary>
		/// Keeps the TableID request value from the first load so Button1_Click can rebuild the
		/// page URL when it redirects.
		/// </summary>
		protected string TableID
		{
			set { ViewState["TableID"] = value; }
			get
			{
				if (ViewState["TableID"] == null)
				{
					return string.Empty;
				}
				return ViewState["TableID"].ToString();
			}
		}

		/// <summary>
		/// Access mode for the work-information section, stored as the int of FieldAccessMode. When
		/// never set, for example with permission control off, it reads as Modifiable, and that is
		/// what lets Button1_Click update the record.
		/// </summary>
		public int RightTypeForHM_EM_WorkInfo
		{
			set { ViewState["RightTypeForHM_EM_WorkInfo"] = value; }
			get
			{
				if (ViewState["RightTypeForHM_EM_WorkInfo"] != null)
				{
					return int.Parse(ViewState["RightTypeForHM_EM_WorkInfo"].ToString());
				}
				return (int)FieldAccessMode.Modifiable;
			}
		}

		/// <summary>
		/// Access mode for the add-on input component; only Modifiable lets Button1_Click call
		/// SingletonInput.Save. It defaults to Modifiable when no permission lookup stored a value.
		/// </summary>
		public int RightTypeForHM_EM_WorkInfoAddInfo
		{
			set { ViewState["RightTypeForHM_EM_WorkInfoAddInfo"] = value; }
			get
			{
				if (ViewState["RightTypeForHM_EM_WorkInfoAddInfo"] != null)
				{
					return int.Parse(ViewState["RightTypeForHM_EM_WorkInfoAddInfo"].ToString());
				}
				return (int)FieldAccessMode.Modifiable;
			}
		}
		/// <summary>
		/// This and the following show/enable flags are read by the page markup and default to
		/// false when unset. With permission control on, a field that getFieldsRight finds no right
		/// row for therefore stays hidden and read-only.
		/// </summary>
		public bool IsShowEnterDate
		{
			get
			{
				if (ViewState["IsShowEnterDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowEnterDate"].ToString());
			}
			set { ViewState["IsShowEnterDate"] = value; }
		}
		public bool IsShowInPositionDate
		{
			get
			{
				if (ViewState["IsShowInPositionDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowInPositionDate"].ToString());
			}
			set { ViewState["IsShowInPositionDate"] = value; }
		}
		public bool IsShowEmployeementUnitName
		{
			get
			{
				if (ViewState["IsShowEmployeementUnitName"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowEmployeementUnitName"].ToString());
			}
			set { ViewState["IsShowEmployeementUnitName"] = value; }
		}

		/// <summary>
		/// Unlike most flags here, the arrival-date visibility defaults to true, so the field shows
		/// even when getFieldsRight has no right row for it.
		/// </summary>
		public bool IsShowIndueDate
		{
			get
			{
				if (ViewState["IsShowIndueDate"] == null)
				{
					return true;
				}
				return bool.Parse(ViewState["IsShowIndueDate"].ToString());
			}
			set { ViewState["IsShowIndueDate"] = value; }
		}

		/// <summary>
		/// Defaults to true, so the arrival date is editable unless getFieldsRight finds a Readable
		/// or Restricted right for it.
		/// </summary>
		public bool IsEnableInputIndueDate
		{
			get
			{
				if (ViewState["IsEnableInputIndueDate"] == null)
				{
					return true;
				}
				return bool.Parse(ViewState["IsEnableInputIndueDate"].ToString());
			}
			set { ViewState["IsEnableInputIndueDate"] = value; }
		}
		public bool IsEnableInputEnterDate
		{
			get
			{
				if (ViewState["IsEnableInputEnterDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputEnterDate"].ToString());
			}
			set { ViewState["IsEnableInputEnterDate"] = value; }
		}
		public bool IsEnableInputInPositionDate
		{
			get
			{
				if (ViewState["IsEnableInputInPositionDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputInPositionDate"].ToString());
			}
			set { ViewState["IsEnableInputInPositionDate"] = value; }
		}
		public bool IsEnableInputEmployeementUnitName
		{
			get
			{
				if (ViewState["IsEnableInputEmployeementUnitName"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputEmployeementUnitName"].ToString());
			}
			set { ViewState["IsEnableInputEmployeementUnitName"] = value; }
		}

		/// <summary>
		/// Defaults to true; only getFieldsRight turns it off, and then only for a Restricted
		/// right.
		/// </summary>
		public bool IsShowProbation
		{
			get
			{
				if (ViewState["IsShowProbation"] == null)
				{
					return true;
				}
				return bool.Parse(ViewState["IsShowProbation"].ToString());
			}
			set { ViewState["IsShowProbation"] = value; }
		}

		public bool IsShowEnterGroupDate
		{
			get
			{
				if (ViewState["IsShowEnterGroupDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowEnterGroupDate"].ToString());
			}
			set { ViewState["IsShowEnterGroupDate"] = value; }
		}
		public bool IsEnableInputEnterGroupDate
		{
			get
			{
				if (ViewState["IsEnableInputEnterGroupDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputEnterGroupDate"].ToString());
			}
			set { ViewState["IsEnableInputEnterGroupDate"] = value; }
		}
		public bool IsShowEnterDeptDate
		{
			get
			{
				if (ViewState["IsShowEnterDeptDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowEnterDeptDate"].ToString());
			}
			set { ViewState["IsShowEnterDeptDate"] = value; }
		}
		public bool IsEnableInputEnterDeptDate
		{
			get
			{
				if (ViewState["IsEnableInputEnterDeptDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputEnterDeptDate"].ToString());
			}
			set { ViewState["IsEnableInputEnterDeptDate"] = value; }
		}

		public bool IsShowReEnterGroupDate
		{
			get
			{
				if (ViewState["IsShowReEnterGroupDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowReEnterGroupDate"].ToString());
			}
			set { ViewState["IsShowReEnterGroupDate"] = value; }
		}
		public bool IsEnableInputReEnterGroupDate
		{
			get
			{
				if (ViewState["IsEnableInputReEnterGroupDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputReEnterGroupDate"].ToString());
			}
			set { ViewState["IsEnableInputReEnterGroupDate"] = value; }
		}

		/// <summary>
		/// Defaults to true when unset or empty; Page_Load sets it false when the employee has no
		/// department.
		/// </summary>
		protected bool IsShowDepInfo
		{
			get
			{
				if (ViewState["IsShowDepInfo"] == null || ViewState["IsShowDepInfo"].ToString() == string.Empty)
				{
					return true;
				}
				return bool.Parse(ViewState["IsShowDepInfo"].ToString());
			}
			set { ViewState["IsShowDepInfo"] = value; }
		}

		/// <summary>
		/// Defaults to true; Page_Load sets it false when the primary position has no company and
		/// the unit name is shown instead.
		/// </summary>
		protected bool IsShowCompanyInfo
		{
			get
			{
				if (ViewState["IsShowCompanyInfo"] == null || ViewState["IsShowCompanyInfo"].ToString() == string.Empty)
				{
					return true;
				}
				return bool.Parse(ViewState["IsShowCompanyInfo"].ToString());
			}
			set { ViewState["IsShowCompanyInfo"] = value; }
		}

		/// <summary>
		/// Set by initTransfer: true only when at least two transfer rows exist for the employee.
		/// </summary>
		protected bool isShowTransferInfo
		{
			get
			{
				if (ViewState["isShowTransferInfo"] == null || ViewState["isShowTransferInfo"].ToString() == string.Empty)
				{
					return true;
				}
				return bool.Parse(ViewState["isShowTransferInfo"].ToString());
			}
			set { ViewState["isShowTransferInfo"] = value; }
		}

		/// <summary>
		/// Recomputed from the request on every load, postbacks included, and passed on in the
		/// redirect URL after saving.
		/// </summary>
		protected bool IsFromOutOfPosition
		{
			get
			{
				if (
					ViewState["IsFromOutOfPosition"] != null &&
					ViewState["IsFromOutOfPosition"].ToString() != string.Empty
					)
					return bool.Parse(ViewState["IsFromOutOfPosition"].ToString());
				else
					return false;
			}
			set { ViewState["IsFromOutOfPosition"] = value; }
		}

		/// <summary>
		/// Besides the permission rules, Page_Load clears this flag when the primary position has
		/// no job, even if the permissions allowed it.
		/// </summary>
		protected bool IsShowJobDate
		{
			get
			{
				if (
						ViewState["IsShowJobDate"] != null &&
						ViewState["IsShowJobDate"].ToString() != string.Empty
						)
					return bool.Parse(
						ViewState["IsShowJobDate"].ToString());
				else
					return false;
			}
			set { ViewState["IsShowJobDate"] = value; }
		}
		protected bool IsEnableJobDate
		{
			get
			{
				if (
						ViewState["IsEnableJobDate"] != null &&
						ViewState["IsEnableJobDate"].ToString() != string.Empty
						)
					return bool.Parse(
						ViewState["IsEnableJobDate"].ToString());
				else
					return false;
			}
			set { ViewState["IsEnableJobDate"] = value; }
		}
		protected bool IsShowJobLevelDate
		{
			get
			{
				if (
						ViewState["IsShowJobLevelDate"] != null &&
						ViewState["IsShowJobLevelDate"].ToString() != string.Empty
						)
					return bool.Parse(
						ViewState["IsShowJobLevelDate"].ToString());
				else
					return false;
			}
			set { ViewState["IsShowJobLevelDate"] = value; }
		}
		protected bool IsEnableJobLevelDate
		{
			get
			{
				if (
						ViewState["IsEnableJobLevelDate"] != null &&
						ViewState["IsEnableJobLevelDate"].ToString() != string.Empty
						)
					return bool.Parse(
						ViewState["IsEnableJobLevelDate"].ToString());
				else
					return false;
			}
			set { ViewState["IsEnableJobLevelDate"] = value; }
		}
		/// <summary>
		/// 修改前的职等生效日期
		/// </summary>
		protected DateTime OldInJobLevelDate
		{
			// Snapshot of the job-level effective date taken on first load; Button1_Click compares
			// its Date part with the submitted date to decide whether job-level history must be
			// written. DateTime.MinValue means no date was stored.
			get
			{
				if (ViewState["OldInJobLevelDate"] != null && ViewState["OldInJobLevelDate"].ToString() != string.Empty)
				{
					return DateTime.Parse(ViewState["OldInJobLevelDate"].ToString());
				}
				return DateTime.MinValue;
			}
			set { ViewState["OldInJobLevelDate"] = value; }
		}

		/// <summary>
		/// 修改前的职务
		/// </summary>
		protected string JobName
		{
			// Job name captured on first load; Button1_Click passes it unchanged as the job name
			// of the new job-level history entry.
			get
			{
				if (ViewState["JobName"] != null && ViewState["JobName"].ToString() != string.Empty)
				{
					return ViewState["JobName"].ToString();
				}
				return string.Empty;
			}
			set { ViewState["JobName"] = value; }
		}

		/// <summary>
		/// 修改前的职等
		/// </summary>
		protected string JobLevelName
		{
			// Level name captured on first load; Button1_Click compares it with the selected
			// drop-down text and then overwrites it with the new name before
			// UpdateJobLevelHistoryRecord reads it.
			get
			{
				if (ViewState["JobLevelName"] != null && ViewState["JobLevelName"].ToString() != string.Empty)
				{
					return ViewState["JobLevelName"].ToString();
				}
				return string.Empty;
			}
			set { ViewState["JobLevelName"] = value; }
		}

		/// <summary>
		/// 修改前的职位类别
		/// </summary>
		protected string JobCategoryName
		{
			// Captured on first load from the job's category and passed through to the job-level
			// history entry; empty when the job has no category.
			get
			{
				if (ViewState["JobCategoryName"] != null && ViewState["JobCategoryName"].ToString() != string.Empty)
				{
					return ViewState["JobCategoryName"].ToString();
				}
				return string.Empty;
			}
			set { ViewState["JobCategoryName"] = value; }
		}

		/// <summary>
		/// 修改前的职位序列
		/// </summary>
		protected string JobSystemName
		{
			// Captured on first load by looking up the primary position, and passed through to the
			// job-level history entry.
			get
			{
				if (ViewState["JobSystemName"] != null && ViewState["JobSystemName"].ToString() != string.Empty)
				{
					return ViewState["JobSystemName"].ToString();
				}
				return string.Empty;
			}
			set { ViewState["JobSystemName"] = value; }
		}

		/// <summary>
		/// Shown by default with permission control off; under permission control every right
		/// except Restricted shows it.
		/// </summary>
		protected bool IsShowReserved
		{
			get
			{
				if (
						ViewState["IsShowReserved"] != null &&
						ViewState["IsShowReserved"].ToString() != string.Empty
					)
					return bool.Parse(
					ViewState["IsShowReserved"].ToString());
				else
					return false;
			}
			set { ViewState["IsShowReserved"] = value; }
		}

		/// <summary>
		/// Set on first load from IsReservedByEmpId for this employee.
		/// </summary>
		protected bool IsReserved
		{
			get
			{
				if (
						ViewState["IsReserved"] != null &&
						ViewState["IsReserved"].ToString() != string.Empty
					)
					return bool.Parse(
					ViewState["IsReserved"].ToString());
				else
					return false;
			}
			set { ViewState["IsReserved"] = value; }
		}

		/// <summary>
		/// Whatever the permission branch decided, the JobGradeViewInfo system parameter read
		/// afterwards overrides this flag when that parameter has a row.
		/// </summary>
		protected bool IsShowJobGrade
		{
			get
			{
				if (
						ViewState["IsShowJobGrade"] != null &&
						ViewState["IsShowJobGrade"].ToString() != string.Empty
					)
					return bool.Parse(
					ViewState["IsShowJobGrade"].ToString());
				else
					return false;
			}
			set { ViewState["IsShowJobGrade"] = value; }
		}

		/// <summary>
		/// The three review fields each have a show flag and an edit flag; both default to false
		/// and are set by the permission code or by the no-control defaults.
		/// </summary>
		public bool IsShowIsReview
		{
			get
			{
				if (ViewState["IsShowIsReview"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowIsReview"].ToString());
			}
			set { ViewState["IsShowIsReview"] = value; }
		}

		public bool IsEnableModifyIsReview
		{
			get
			{
				if (ViewState["IsEnableModifyIsReview"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableModifyIsReview"].ToString());
			}
			set { ViewState["IsEnableModifyIsReview"] = value; }
		}

		public bool IsShowReviewStartDate
		{
			get
			{
				if (ViewState["IsShowReviewStartDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowReviewStartDate"].ToString());
			}
			set { ViewState["IsShowReviewStartDate"] = value; }
		}

		public bool IsEnableModifyReviewStartDate
		{
			get
			{
				if (ViewState["IsEnableModifyReviewStartDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableModifyReviewStartDate"].ToString());
			}
			set { ViewState["IsEnableModifyReviewStartDate"] = value; }
		}

		public bool IsShowReviewEndDate
		{
			get
			{
				if (ViewState["IsShowReviewEndDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowReviewEndDate"].ToString());
			}
			set { ViewState["IsShowReviewEndDate"] = value; }
		}

		public bool IsEnableMofidyReviewEndDate
		{
			get
			{
				if (ViewState["IsEnableMofidyReviewEndDate"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableMofidyReviewEndDate"].ToString());
			}
			set { ViewState["IsEnableMofidyReviewEndDate"] = value; }
		}

		/// <summary>
		/// 调聘类型
		/// </summary>
		protected bool IsReInPosType
		{
			// True when the employee's ReInPosType is anything other than Enter; in the Enter case
			// Page_Load also hides the re-enter group date.
			get
			{
				if (
						ViewState["IsReInPosType"] != null &&
						ViewState["IsReInPosType"].ToString() != string.Empty
					)
					return bool.Parse(
					ViewState["IsReInPosType"].ToString());
				else
					return false;
			}
			set { ViewState["IsReInPosType"] = value; }
		}
		/// <summary>
		/// The salary-standard flags are set only by getFieldsRight; the no-permission-control
		/// branch leaves them alone, so there they keep their false defaults.
		/// </summary>
		public bool IsEnableInputSLType
		{
			get
			{
				if (ViewState["IsEnableInputSLType"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsEnableInputSLType"].ToString());
			}
			set { ViewState["IsEnableInputSLType"] = value; }
		}

		public bool IsShowSLType
		{
			get
			{
				if (ViewState["IsShowSLType"] == null)
				{
					return false;
				}
				return bool.Parse(ViewState["IsShowSLType"].ToString());
			}
			set { ViewState["IsShowSLType"] = value; }
		}

		/// <summary>
		/// Page_Init is hooked here so that InitializeComponent runs during Init; it wires the
		/// Load, button and hidden-field handlers, so without it Page_Load never runs.
		/// </summary>
		public EmployeeWorkInfo()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		protected TextBox txtProbation;
		/// <summary>
		/// Runs on every request. The first GET loads permissions and the employee record; every
		/// request (postbacks and the redirect after saving included) rebuilds the request-based
		/// flags and shows any pending save message.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//获取公共资源类型
			PrepareResources(typeof(EmployeeWorkInfo));
			// The emid query value is required: new Guid throws on a missing or malformed value,
			// and this happens before the try block, so the page fails outright.
			m_emid = new Guid(Request.QueryString["emid"]);
			// Literal text is kept across postbacks, so the script literal is emptied first to
			// stop an earlier alert from running again.
			ltscript.Text = "";
			Guid empGuid = Guid.Empty;
			string queryValue = Request["Rowid"];
			if (queryValue != null && queryValue != string.Empty)
			{
				empGuid = new Guid(queryValue);

			}
			// Only the value "true", compared after lower-casing and trimming, turns the flag on;
			// anything else, including absence, turns it off.
			if (
				Page.Request["IsFromOutOfPosition"] != null &&
				Page.Request["IsFromOutOfPosition"].ToString() != string.Empty &&
				Page.Request["IsFromOutOfPosition"].ToString().ToLower().Trim() == "true"
				)
			{
				IsFromOutOfPosition = true;
			}
			else
			{
				IsFromOutOfPosition = false;
			}
			// Emptied for the same reason as ltscript: the error script must run only on the
			// request that set it.
			initm.Text = "";

			// Everything in this block runs only on the first GET; postbacks rely on the flags and
			// field values kept in ViewState and form fields.
			if (!IsPostBack)
			{
				// The returned handle is passed to LogEnd at the end of the try block, which is
				// reached only when loading succeeds.
				int logOpt = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

				//初始化是否资格审核下拉列表
				InitDrpIsReview();

				if (
					Page.Request["outOfPositionReportName"] != null &&
					Page.Request["outOfPositionReportName"].ToString().ToLower().Trim() != string.Empty
					)
				{
					// Assigned only here, on first load; on postbacks the field keeps its default
					// null.
					outOfPositionReportName = Page.Request["outOfPositionReportName"].ToString();
				}
				else
				{
					outOfPositionReportName = "";
				}
				// 获取相应的单头组件参数。
				if (Page.Request["TableID"] != null && Page.Request["TableID"].ToString() != string.Empty)
				{

					// The input component is keyed on EM_ID with this employee's id, so it loads
					// and later saves the extra fields of this table for this employee. A missing
					// TableID throws before the try block.
					SingletonInput.TableID = new Guid(Request["TableID"]);
					SingletonInput.FirstColWidth = "140px";
					SingletonInput.keyItemName = "EM_ID";
					SingletonInput.OID = m_emid;
					SingletonInput.itemType = 1;
				}
				else
				{
					throw (new Exception("TableID is null"));
				}
				if (Page.Request["TableID"] != null && Page.Request["TableID"].ToString() != string.Empty)
				{
					// Kept in ViewState because the redirect in Button1_Click rebuilds the URL
					// from it.
					TableID = Page.Request["TableID"].ToString();
				}
				// Any failure while loading is turned into a browser alert that closes the window.
				try
				{
					// 如果权限控制开启了，查询当前用户的个人信息权限
					Boolean isEmpDataControl = false;
					DataTable ldt = BaseInfo.GetSysParamValue("EmpDataRight");
					if (ldt != null && ldt.Rows.Count > 0)
					{
						// The EmpDataRight system parameter enables per-field permission control
						// only when its value is exactly "1" after trimming.
						isEmpDataControl = ((ldt.Rows[0]["FValue"].ToString().ToLower().Trim() == "1") ? true : false);
					}
					// Field and table rights are looked up only when control is on and
					// GetAdminType returns -1 for the current user; otherwise the else branch
					// opens every field.
					if (isEmpDataControl && (int)SysManager.GetAdminType(WebUtils.GetCurrentUserName()) == -1)
					{
						//查询当前用户的个人信息权限
						m_ownerid = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name).Owner.ID;
						//设定工作信息中各字段的权限控制条件信息
						getFieldsRight(m_ownerid.ToString());
						//当离职手续办理重设置为false 时候，则只读
						if (Request["Enable"] != null && Request["Enable"] != string.Empty)
						{
							// An Enable=false request value forces the work-information section to
							// Readable whatever the table right says, and the same fragment is
							// carried into the post-save redirect.
							if (Request["Enable"].ToLower() == "false")
							{
								RightType = "&Enable=false";
								RightTypeForHM_EM_WorkInfo = (int)FieldAccessMode.Readable;
							}
							else
							{
								// The table right is looked up only when Enable is not false; the
								// fragment still records that Enable was passed.
								RightType = "&Enable=true";
								//获取当前当前用户在工作信息界面的权限类型
								RightTypeForHM_EM_WorkInfo = getTableRight(m_ownerid.ToString(), "261D3997-F993-4AA8-A349-6D79A5F8B0FD");
							}
						}
						else
						{
							//获取当前当前用户在工作信息界面的权限类型
							RightTypeForHM_EM_WorkInfo = getTableRight(m_ownerid.ToString(), "261D3997-F993-4AA8-A349-6D79A5F8B0FD");
						}
						// 获取组件的权限类型
						RightTypeForHM_EM_WorkInfoAddInfo = getTableRight(m_ownerid.ToString(), "88D5C1CD-43AE-430E-B3A8-720F97D559E4");
					}
					else
					{
						//如果没有开启权限控制则设定默认值
						IsShowJobDate = true;
						// With permission control off every date and review field is shown and
						// editable. The salary-standard flags are not set here, and the
						// arrival-date and probation fields rely on their true defaults.
						IsEnableJobDate = true;
						IsShowEmployeementUnitName = true;
						IsEnableInputEmployeementUnitName = true;
						IsShowEnterDate = true;
						IsEnableInputEnterDate = true;
						IsShowEnterDeptDate = true;
						IsEnableInputEnterDeptDate = true;
						IsShowEnterGroupDate = true;
						IsEnableInputEnterGroupDate = true;
						IsShowInPositionDate = true;
						IsEnableInputInPositionDate = true;
						IsShowReEnterGroupDate = true;
						IsEnableInputReEnterGroupDate = true;
						IsShowJobLevelDate = true;
						IsEnableJobLevelDate = true;
						IsShowReserved = true;
						IsShowJobGrade = true;

						IsShowIsReview = true;
						IsEnableModifyIsReview = true;
						IsShowReviewStartDate = true;
						IsEnableModifyReviewStartDate = true;
						IsShowReviewEndDate = true;
						IsEnableMofidyReviewEndDate = true;
					}

					//检查是否显示职等
					DataTable dt = BaseInfo.GetSysParamValue("JobGradeViewInfo");
					// The JobGradeViewInfo parameter decides the grade display last: "1" shows it,
					// any other value hides it, and no row leaves the earlier value.
					if (dt != null && dt.Rows.Count != 0)
					{
						if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
						{
							IsShowJobGrade = true;
						}
						else
						{
							IsShowJobGrade = false;
						}

					}

					//获得当前用户的权限范围
					//权限作用范围：502:普通功能
					String permScopeType = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
					// Ranges are joined with a comma only between items: ["A","B","C"] becomes
					// "A,B,C"; an empty result stores an empty string.
					String[] ranges = WebUtils.GetUserPermissionRanges(new Guid(permScopeType));
					if (ranges.Length > 0)
					{

						//转化为查询字符串
						string rangesStr = string.Empty;
						foreach (string s in ranges)
						{
							if (rangesStr != string.Empty)
								rangesStr += ",";
							rangesStr += s;
						}
						RangesCode = rangesStr;
					}
					else
					{
						RangesCode = "";
					}

					//初始化员工工作信息
					// 显示并处理员工档案的岗位信息界面内容
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo emp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(m_emid);

					// 初始化岗位信息
					Position hmPosition = emp.PrimaryPosition;
					IsPartTime = emp.IsExistPartTimeByEmpId(m_emid);
					IsReserved = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo.IsReservedByEmpId(m_emid);
					// The primary position id is written to the hidden field first, because
					// intiddrgrade and the job-system lookup below both read it back from there.
					hdPositionID.Value = hmPosition.ID.ToString();
					txtpostion.Text = hmPosition.Name;

					txtPositionTypeProperty.Text = hmPosition.PositionTypeName;
					// One decimal place is kept, so a longevity of 3.26 is shown as "3.3".
					txtPositionTypeLongevity.Text = PositionPropertyHistory.CalculatePositionPropertyLongevity(m_emid).ToString("0.0");

					// 初始化岗位人职平行信息
					//公司信息
					if (hmPosition.Company != null)
					{
						// The company box shows the position's company when there is one,
						// otherwise the position's organizational unit name, and the company
						// section is hidden in that case.
						txtCompany.Text = hmPosition.Company.Name;
						IsShowCompanyInfo = true;
					}
					else
					{
						if (hmPosition.OrganizationalUnit != null)
						{
							txtCompany.Text = hmPosition.OrganizationalUnit.Name;
						}
						IsShowCompanyInfo = false;
					}
					//所属部门
					if (emp.Department != null)
					{
						// When the employee has no department the company box is overwritten again
						// with the employee's org unit name, replacing the value set from the
						// position above.
						txtDepartment.Text = emp.Department.Name;
						IsShowDepInfo = true;
					}
					else
					{
						if (emp.OrganizationalUnit != null)
						{
							txtCompany.Text = emp.OrgUnitName;
						}
						IsShowDepInfo = false;
					}
					if (emp.EmploymentUnitName != null)
					{
						// Employment unit name and id are copied only when present, so the hidden
						// id stays empty for an employee without one; Button1_Click then saves
						// Guid.Empty.
						txtEmploymentUnitName.Text = emp.EmploymentUnitName;
					}
					if (emp.EmploymentUnitID != Guid.Empty)
					{
						hdEmploymentUnitID.Value = emp.EmploymentUnitID.ToString();
					}
					if (hmPosition.HigherUp != null)
					{
						txtUpPostion.Text = hmPosition.HigherUp.Name;
					}
					// The job supplies the name, category and job-system snapshots used later for
					// job-level history; without a job the job box is blanked and the job date
					// hidden.
					Job myJob = hmPosition.Job;
					if (myJob != null)
					{
						txtJob.Text = hmPosition.Job.Name;
						JobName = txtJob.Text;
						if (myJob.Category != null)
						{
							JobCategoryName = myJob.Category.Name;
						}
						JobSystemName = Position.GetJobSystemName(new Guid(hdPositionID.Value));
					}
					else
					{
						txtJob.Text = "";
						IsShowJobDate = false;
					}
					// The employee type is kept as text; it is copied to hdEmpTypeValue and
					// Button1_Click parses it back with Byte.Parse.
					m_empType = emp.Type.ToString();

					//初始化上级
					initdlup(hmPosition);

					//初始化试用期
					txtProbation.Text = emp.ProbationTerm.ToString();
					// For each date, DateTime.MinValue means no date: the hidden field and the
					// matching service-years box are left empty. Dates are written with
					// ToShortDateString and parsed back later with DateTime.Parse under the same
					// culture.
					DateTime temp = emp.EnterDate;
					if (temp == DateTime.MinValue)
					{
						hdEnterDate.Value = "";
						txtCompanySur.Text = "";
					}
					else
					{
						txtCompanySur.Text = emp.ServiceYear.ToString();
						hdEnterDate.Value = temp.ToShortDateString();
					}
					temp = emp.EnterGroupDate;
					if (temp == DateTime.MinValue)
					{
						hdEnterGroupDate.Value = "";
						txtGroupSur.Text = "";
					}
					else
					{
						txtGroupSur.Text = emp.GroupServiceYear.ToString();
						hdEnterGroupDate.Value = temp.ToShortDateString();
					}
					temp = emp.EnterDeptDate;

					if (temp == DateTime.MinValue)
					{
						hdEnterDeptDate.Value = "";
						txtDeptSur.Text = "";
					}
					else
					{
						txtDeptSur.Text = emp.DeptServiceYear.ToString();
						hdEnterDeptDate.Value = temp.ToShortDateString();
					}
					temp = emp.ReEnterGroupDate;
					if (temp == DateTime.MinValue)
					{
						hdReEnterGroupDate.Value = "";
					}
					else
					{
						hdReEnterGroupDate.Value = temp.ToShortDateString();
					}
					// Only the Enter type hides the re-enter group date, overriding whatever the
					// permissions decided for that field.
					int curReInPosType = emp.ReInPosType;
					if (curReInPosType != (int)ReInPosTypeEnum.Enter)
					{
						IsReInPosType = true;
					}
					else
					{
						IsReInPosType = false;
						IsShowReEnterGroupDate = false;
					}

					temp = emp.InDueDate;
					if (temp != DateTime.MinValue)
					{
						hdIndueDate.Value = temp.ToShortDateString();
					}
					else
					{
						hdIndueDate.Value = "";
					}
					temp = emp.InPositionDate;
					// The in-position date is written even when it is MinValue, because
					// Button1_Click parses this field with no fallback.
					hdInPositionDate.Value = temp.ToShortDateString();
					temp = emp.InJobDate;
					if (temp == DateTime.MinValue)
					{
						hdInJobDate.Value = "";
					}
					else
					{
						hdInJobDate.Value = temp.ToShortDateString();
					}
					// The snapshot is taken before the hidden field is filled, so the save can
					// tell whether the user changed the date.
					OldInJobLevelDate = emp.InJobLevelDate;
					if (OldInJobLevelDate == DateTime.MinValue)
					{
						hdInJobLevelDate.Value = "";
					}
					else
					{
						hdInJobLevelDate.Value = OldInJobLevelDate.ToShortDateString();
					}
					// Rebuilding the grade list needs hdPositionID, which was set above; it also
					// rebinds the superior list for that position.
					intiddrgrade();

					hdEmpTypeValue.Value = m_empType;

					txtEmpType.Text = F7Item.GetF7TableShowName("HM_EM_WorkType", "Name", "ID", m_empType);

					if (emp.JobLevel != null)
					{
						// Drop-down values are job-level ids as strings, so the comparison is
						// case-insensitive and stops at the first match.
						string levelId = emp.JobLevel.ID.ToString().ToLower();
						foreach (ListItem item in ddlgrade.Items)
						{
							if (item.Value.ToLower() == levelId)
							{
								item.Selected = true;
								break;
							}
						}
						JobLevelName = emp.JobLevel.Name;
					}


					else
					{
						// No job level selects the placeholder, whose value is the empty string.
						ddlgrade.SelectedIndex = 0;
					}

					JobLevel myJobLevel;
					//根据选定的职等初始化职等英文显示名
					if (ddlgrade.SelectedValue.Trim() != string.Empty)
					{
						// The grade name is loaded only for a real level; the placeholder's empty
						// value skips this lookup.
						myJobLevel = new JobLevel(new Guid(ddlgrade.SelectedValue.Trim()));
						txtEmpJobGrade.Text = myJobLevel.GradeName;
					}

					//初始化调岗信息
					initTransfer(m_emid);


					//初始化资格审核信息
					initReviewInfo(emp);

					//初始化薪资信息
					if (emp.SalaryStandardType != Guid.Empty)
					{
						// The salary-standard name is chosen by page culture: "zh-cht" uses the
						// traditional name, "en" the English name, and any other culture the
						// default name.
						hdSLTypeID.Value = emp.SalaryStandardType.ToString();
						BasePublicCode basepc = new BasePublicCode(emp.SalaryStandardType);
						if (basepc != null)
						{
							switch (CultureName.ToLower())
							{
								case "zh-cht":
									txtSLTypeName.Text = basepc.FName_CHT;
									break;

								case "en":
									txtSLTypeName.Text = basepc.FName_EN;
									break;

								default:
									txtSLTypeName.Text = basepc.FName;
									break;
							}
						}
					}

					//初始化部门所取的组织单元
					//员工部门直接取自岗位所属组织单元
					if (hmPosition.OrganizationalUnit != null)
					{
						// The department's full unit name comes from the position's organizational
						// unit, not from the employee's department.
						txtUnitFullName.Text = hmPosition.OrganizationalUnit.FullName;
					}
					else
					{
						txtUnitFullName.Text = "";
					}
					// 初始化用人组织单元
					Guid hireUnitID = emp.EmploymentUnitID;
					if (hireUnitID != Guid.Empty)
					{
						// The employment unit's full name is looked up again by id; without an id
						// the box is blank.
						OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(hireUnitID);
						txtHireUnitFullName.Text = organizationalUnit.FullName;
					}
					else
					{
						txtHireUnitFullName.Text = "";
					}

					//日志
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(logOpt, 0);
				}
				catch (Exception ex)
				{
					// Line breaks are removed so the message fits in a single-line script string;
					// the window then closes because the page has no usable data.
					ltscript.Text = "alert('" + ex.Message.Replace("\r\n", "") + "');window.close();";
				}
			}
			//begin 处理保存之后，保留在onbtnOk_Click事件中不做处理
			if (Session["WorkInfoSaved"] != null && Session["WorkInfoSaved"].ToString() != string.Empty)
			{
				// Button1_Click sets this Session flag before redirecting, so the success alert
				// appears once on the next load and the flag is reset to "false". This check runs
				// on every request, postbacks included.
				if (bool.Parse(Session["WorkInfoSaved"].ToString()))
				{
					ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009019028664") + "');";
					Session["WorkInfoSaved"] = "false";
				}

				if (Session["EmpWorkInfoSalarySyn"] != null && Session["EmpWorkInfoSalarySyn"].ToString() != string.Empty)
				{
					// A pending salary-sync value is moved from Session into the hidden field and
					// removed, so it is delivered once; otherwise the field is emptied.
					hdSalarySyn.Value = Session["EmpWorkInfoSalarySyn"].ToString();
					Session["EmpWorkInfoSalarySyn"] = null;
				}
				else
				{
					hdSalarySyn.Value = "";
				}
			}
			//end 处理保存之后，保留在onbtnOk_Click事件中不做处理
		}

		/// <summary>
		/// Copies the review choice and dates into the drop-down and hidden fields. int.MinValue
		/// leaves the blank first item selected. Other values rely on InitDrpIsReview having
		/// already added the "1" and "0" items, which Page_Load does first. MinValue dates become
		/// empty strings.
		/// </summary>
		private void initReviewInfo(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo ew)
		{
			if (ew.IsReview != int.MinValue)
			{
				drpIsReview.SelectedValue = ew.IsReview.ToString();
			}
			String tempSDate, tempEDate;
			if (ew.ReviewStartDate == DateTime.MinValue)
			{
				tempSDate = "";
			}
			else
			{
				DateTime tempS = ew.ReviewStartDate;
				tempSDate = tempS.ToShortDateString();
			}
			if (ew.ReviewEndDate == DateTime.MinValue)
			{
				tempEDate = "";
			}
			else
			{
				tempEDate = ew.ReviewEndDate.ToShortDateString();
			}
			hdReviewStartDate.Value = tempSDate;
			hdReviewEndDate.Value = tempEDate;

		}

		/// <summary>
		/// Binds the owners of the higher-up position to the superior list, or hides the list when
		/// the position has no higher-up. It is called from Page_Load and again from intiddrgrade.
		/// </summary>
		private void initdlup(Position ps)
		{
			if (ps.HigherUp != null)
			{
				dlup.DataSource = ps.HigherUp.Owners;
				dlup.DataBind();
			}
			else
			{
				dlup.Visible = false;
			}
		}

		/// <summary>
		/// Rebuilds the grade drop-down from scratch: a placeholder with an empty value, then the
		/// job levels of the job attached to the position in hdPositionID. With no position id or
		/// no job, only the placeholder remains. As a side effect it also refreshes the superior
		/// list for that position.
		/// </summary>
		private void intiddrgrade()
		{
			ddlgrade.Items.Clear();
			ListItem para = new ListItem(HRResource.GetResource("---未选---", "009019027601"), "");
			ddlgrade.Items.Add(para);
			if (hdPositionID.Value != "")
			{
				Guid posid = new Guid(hdPositionID.Value);
				Position ps = new Position(posid);
				initdlup(ps);
				if (ps.Job == null) return;
				ArrayList alist = ps.Job.JobLevels;
				foreach (JobLevel jlevel in alist)
				{
					ListItem item = new ListItem(jlevel.Name, jlevel.ID.ToString());
					ddlgrade.Items.Add(item);
				}
			}

		}

		/// <summary>
		/// 确定按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// isOper becomes true only after the work-information update succeeds; it controls the
			// success message and the audit log entry.
			bool isOper = false;
			// Readable or Restricted access skips the whole work-information update and goes
			// straight to the component save.
			if (RightTypeForHM_EM_WorkInfo == (int)FieldAccessMode.Modifiable)
			{
				//读取工作信息中各个字段的值并赋值到各属性当中
				Guid posid = new Guid(hdPositionID.Value);
				// The employee type has no fallback: an empty or non-numeric hidden value throws
				// here, outside any try block.
				Byte emptype = Byte.Parse(hdEmpTypeValue.Value);
				DateTime entrydate;
				try
				{
					// Blank or unparsable entry, in-job and job-level dates fall back to
					// DateTime.MinValue instead of failing the save.
					entrydate = DateTime.Parse(hdEnterDate.Value);
				}
				catch
				{
					//获取入职当期出现错误取默认值
					entrydate = DateTime.MinValue;
				}
				DateTime positiondate;
				try
				{
					positiondate = DateTime.Parse(hdInJobDate.Value);
				}
				catch
				{
					//获取到职日期出现错误取默认值
					positiondate = DateTime.MinValue;
				}
				DateTime jobleveldate;
				try
				{
					jobleveldate = DateTime.Parse(hdInJobLevelDate.Value);
				}
				catch
				{
					//获取职等生效日期出现错误取默认值
					jobleveldate = DateTime.MinValue;
				}
				DateTime entergroupdate;
				//入团日期
				if (hdEnterGroupDate.Value != null && hdEnterGroupDate.Value != "")
				{
					// A group date fills in a missing entry date: with hdEnterDate blank and group
					// date D, both entrydate and entergroupdate become D.
					entergroupdate = DateTime.Parse(hdEnterGroupDate.Value);
					//如果入职日期未取到，则入职日期等于入团日期
					if (entrydate == DateTime.MinValue)
					{
						entrydate = entergroupdate;
					}
				}
				else
				{
					entergroupdate = DateTime.MinValue;
				}
				//进部门日期
				DateTime enterdeptdate;
				if (hdEnterDeptDate.Value != null && hdEnterDeptDate.Value != "")
				{
					enterdeptdate = DateTime.Parse(hdEnterDeptDate.Value);
				}
				else
				{
					enterdeptdate = DateTime.MinValue;
				}
				//调整入团日期
				DateTime entereGroupDate;
				if (hdReEnterGroupDate.Value != null && hdReEnterGroupDate.Value != "")
				{
					entereGroupDate = DateTime.Parse(hdReEnterGroupDate.Value);
				}
				else
				{
					entereGroupDate = DateTime.MinValue;
				}
				Byte probation;
				try
				{
					// Any text that does not fit a byte, such as "abc" or "300", falls back to 0;
					// "6" gives 6.
					probation = Byte.Parse(txtProbation.Text);
				}
				catch
				{
					//获取试用期出现错误取默认值
					probation = 0;
				}
				DateTime spositiondate;
				try
				{
					// An empty hidden value makes Convert.ToDateTime throw, which is caught and
					// turned into MinValue.
					spositiondate = System.Convert.ToDateTime(hdIndueDate.Value);
				}
				catch
				{
					//获取到岗日期出现错误取默认值
					spositiondate = DateTime.MinValue;
				}
				// The in-position date has no fallback; Page_Load always fills this field so that
				// it parses.
				DateTime arriverdate = DateTime.Parse(hdInPositionDate.Value);
				string empUnitName = "";
				Guid empUnitID = Guid.Empty;
				if (txtEmploymentUnitName.Text != "")
				{
					empUnitName = txtEmploymentUnitName.Text;
				}
				if (hdEmploymentUnitID.Value != null && hdEmploymentUnitID.Value != string.Empty)
				{
					empUnitID = new Guid(hdEmploymentUnitID.Value);
				}
				Guid jobLevelID;
				// The placeholder's empty value means no job level, saved as Guid.Empty.
				if (ddlgrade.SelectedItem.Value == "" || ddlgrade.SelectedItem.Value == null)
				{
					jobLevelID = Guid.Empty;
				}
				else
				{
					jobLevelID = new Guid(ddlgrade.SelectedItem.Value);
				}

				string isReview = drpIsReview.SelectedValue;
				DateTime reviewStartDate;
				if (hdReviewStartDate.Value != null && hdReviewStartDate.Value != "")
				{
					reviewStartDate = DateTime.Parse(hdReviewStartDate.Value);
				}
				else
				{
					reviewStartDate = DateTime.MinValue;
				}
				DateTime reviewEndDate;
				if (hdReviewEndDate.Value != null && hdReviewEndDate.Value != "")
				{
					reviewEndDate = DateTime.Parse(hdReviewEndDate.Value);
				}
				else
				{
					reviewEndDate = DateTime.MinValue;
				}
				Guid slType;
				if (hdSLTypeID.Value != null && hdSLTypeID.Value != "")
				{
					slType = new Guid(hdSLTypeID.Value);
				}
				else
				{
					slType = Guid.Empty;
				}

				try
				{
					//更新员工工作信息
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo hmEmpWorkInfo = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(m_emid);
					// The stored in-position date is read before the update so the reloaded record
					// can show whether it changed.
					DateTime inpositiondate = hmEmpWorkInfo.InPositionDate;
					// For the Enter type the submitted re-enter group date is ignored and replaced
					// by the group date.
					if (hmEmpWorkInfo.ReInPosType == (int)ReInPosTypeEnum.Enter)
					{
						entereGroupDate = entergroupdate;
					}
					hmEmpWorkInfo.Update(emptype, entrydate, spositiondate, arriverdate, probation, jobLevelID, posid, empUnitName, empUnitID, entergroupdate, enterdeptdate, entereGroupDate, positiondate, jobleveldate, isReview, reviewStartDate, reviewEndDate, slType);
					// A fresh instance is loaded after Update; only a changed in-position date
					// records an enter-company history event for the employee and the selected
					// position.
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo cmpHmEmpWorkInfo = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(m_emid);
					if (inpositiondate != cmpHmEmpWorkInfo.InPositionDate)
					{
						Position hmPos = new Position(posid);
						Employee hmEmp = new Employee(m_emid);

						EmployeeRecorder hisRecoder = new EmployeeRecorder();
						hisRecoder.OperatorID = WebUtils.CurrentUser.ID;
						hisRecoder.EnterCompany(hmEmp, hmPos, "");
						hisRecoder.Record();
					}
					// 进行任职历史的当前记录的更新
					String sProcName = "SP_HR_InPositionhistoryInfo";

					IDbDataParameter[] sParams = new IDbDataParameter[4];
					// After the update the stored procedure is called with fixed arguments for
					// this employee, to refresh the current in-position history record.
					sParams[0] = DbUtils.MakeInt32InParam("@OptType", 12);
					sParams[1] = DbUtils.MakeGuidInParam("@EmpID", m_emid);
					sParams[2] = DbUtils.MakeDateTimeInParam("@AppDate", DateTime.MinValue);
					sParams[3] = DbUtils.MakeGuidInParam("@EnterType", Guid.Empty);
					DbUtils.RunStoredProcedure(sProcName, sParams);

					//**begin 28623-SP1-支持变更职等历史记录** *//
					DateTime valJobLevelDate;

					// A blank job-level date becomes MinValue, so clearing a date that was empty
					// before counts as no date change.
					if (hdInJobLevelDate.Value != "")
					{
						valJobLevelDate = DateTime.Parse(hdInJobLevelDate.Value);
					}
					else
					{
						valJobLevelDate = DateTime.MinValue;
					}

					// History is written when the date or the level name changed. Example: same
					// level, date moved from D1 to D2, gives a date-only update; a new level name,
					// with or without a date change, gives a level change.
					if (OldInJobLevelDate.Date != valJobLevelDate.Date || JobLevelName != ddlgrade.SelectedItem.Text)
					{
						bool isUpdateDateBySameJobLevel = false;

						if (OldInJobLevelDate.Date != valJobLevelDate.Date && JobLevelName == ddlgrade.SelectedItem.Text)
						{
							isUpdateDateBySameJobLevel = true;
						}


						DateTime newInJobLevelDate;

						//生效日期
						DateTime valDate = DateTime.Now;
						// newStartDate is passed as the stop date of the previous level: the
						// entered job-level date, or today when none was entered.
						// newInJobLevelDate, possibly MinValue, becomes the start date of the new
						// entry.
						DateTime newStartDate = valDate.Date;
						if (hdInJobLevelDate.Value == string.Empty)
						{
							newInJobLevelDate = DateTime.MinValue;
						}
						else
						{
							newInJobLevelDate = DateTime.Parse(hdInJobLevelDate.Value);
							newStartDate = newInJobLevelDate;
						}
						//BOS00219749-JobLevelRecorder记录生成的中间表"HRMS_HF_JobLevelHistory"FJobLevelID属性置空了
						if (ddlgrade.SelectedItem.Value == "")
						{
							// JobLevelName is updated before the call because
							// UpdateJobLevelHistoryRecord reads it; an empty name there means the
							// level was cleared and no new level is started.
							JobLevelName = string.Empty;
						}
						else
						{
							JobLevelName = ddlgrade.SelectedItem.Text;
						}
						Employee emp = new Employee(m_emid);
						UpdateJobLevelHistoryRecord(isUpdateDateBySameJobLevel, m_emid, string.Empty, newStartDate, JobName, JobLevelName, newInJobLevelDate, JobCategoryName, JobSystemName, string.Empty);
					}
					//**end 28623-SP1-支持变更职等历史记录** *//
					PositionPropertyHistory.UpdateBeginDate(m_emid, posid, arriverdate);
				}
				catch (Exception ex)
				{
					// Both messages are URL-encoded and joined with "~" in the error dialog
					// address. Returning here skips the component save and the redirect, so the
					// page re-renders with the posted values.
					string errUrl = Server.UrlEncode(HRResource.GetResource("修改员工档案失败！", "009019031701"));
					string errInfo = Server.UrlEncode(ex.Message);
					string errorDialogUrl = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errUrl + "~" + errInfo;
					initm.Text =
						"MsgWindow(\"" + errorDialogUrl + "\",'" + HRResource.GetResource("操作出错", "009019028407") + "');";
					return;
				}
				isOper = true;
			}

			if (RightTypeForHM_EM_WorkInfoAddInfo == (int)FieldAccessMode.Modifiable)
			{
				try
				{
					// The component save is independent of the work-information section and runs
					// whenever its own access mode is Modifiable.
					this.SingletonInput.Save();
				}
				catch (Exception ex)
				{
					string errUrl = Server.UrlEncode(HRResource.GetResource("修改员工档案失败！", "009019031701"));
					string errInfo = Server.UrlEncode(ex.Message.ToString());
					string errorDialogUrl = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errUrl + "~" + errInfo;
					initm.Text =
						"MsgWindow(\"" + errorDialogUrl + "\",'" + HRResource.GetResource("操作出错", "009019028407") + "');";
					// A component failure returns before the sync job, the log entry and the
					// redirect, even when the work-information update above already succeeded.
					isOper = false;
					return;
				}
			}
			// The sync job is queued whenever either section was modifiable, while the success
			// flag is set only when the work-information update ran.
			if (RightTypeForHM_EM_WorkInfo == (int)FieldAccessMode.Modifiable || RightTypeForHM_EM_WorkInfoAddInfo == (int)FieldAccessMode.Modifiable)
			{
				if (isOper)
				{
					Session["WorkInfoSaved"] = "true";
				}
				Employee.CreatePaSyncJobForModify(m_emid, DateTime.Now);
			}
			if (isOper)
			{
				// The audit entry names the employee by name and code and is written only after a
				// successful work-information update.
				Employee emp = Employee.GetEmployee(m_emid);
				Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007", String.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), emp.Name, emp.Code));
			}
			//保存完成后检测是否需要刷新上级页面
			string reportName = string.Empty;
			// The report name is carried over only when present; Page_Load reads it back under the
			// key "outOfPositionReportName", which matches because request collections ignore key
			// case.
			if (Page.Request["OutOfPositionReportName"] != null && Page.Request["OutOfPositionReportName"].ToString().ToLower().Trim() != string.Empty)
			{
				reportName = "&OutOfPositionReportName=" + Page.Request["OutOfPositionReportName"].ToString();
			}
			// Redirecting turns the postback into a fresh GET, so the first-load branch reloads
			// saved values and the Session flag shows the success alert. The boolean is written as
			// "True" or "False", which Page_Load's lower-cased compare accepts.
			Response.Redirect(
				"EmployeeWorkInfo.aspx?emid="
				+ m_emid
				+ "&TableID="
				+ TableID
				+ "&EmployeeID="
				+ m_emid
				+ "&DisplayAll=True"
				+ RightType
				+ "&IsFromOutOfPosition="
				+ IsFromOutOfPosition
				+ reportName
				);
		}

		/// <summary>
		/// When the client changes the hidden position id, the grade list and superior list are
		/// rebuilt for the new position.
		/// </summary>
		private void hdPositionID_ServerChange(object sender, System.EventArgs e)
		{
			intiddrgrade();
		}

		/// <summary>
		/// 根据EmployeeID,获取当前用户的权限范围
		/// </summary>
		/// <param name="employeeID"></param>
		protected void getFieldsRight(string employeeID)
		{
			// Merges the employee's own field rights with rights from data-right schemes attached
			// to the employee, to their active position, or to any active unit whose code is a
			// prefix of their unit's code, and keeps the highest rightType per field. Example:
			// rights 1 and 3 for one field give 3. Only the listed field ids are returned.
			String strSql = @"select Fr.FieldID as FieldID,max(Fr.rightType) as rightType
									from (
									select FieldID,rightType from HRMS_EmployeeRight_Field where  em_id =  @EmpID
									union
									select distinct hdf.FFieldID as FieldID,hdf.FRightType as rightType from HRMS_DataRightScheme_Field hdf 
									join (select hdo.schemaid as SchemaId
									from hm_employees hm
										join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
										join org_position op on op.id = ope.positionid and op.isdelete=0
										join org_unit ou on ou.id = op.unitid and ou.statusid=1 
										join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
										where hdo.schemaid is not null and hm.EM_ID = @EmpID
									union
									select hou.schemaid as SchemaId
									from hm_employees hm
										join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
										join org_position op on op.id = ope.positionid and op.isdelete=0
										join org_unit ou on ou.id = op.unitid and ou.statusid=1 
										join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
										where hou.schemaid is not null and hm.EM_ID = @EmpID) hs on hs.SchemaID = hdf.FSchemeID
									) Fr where
					fieldID in('46AADBBE-A802-481F-8CBA-9230D4C64F16','8762B980-A695-4C87-8BF3-B21060D8C920','C5187708-EDE6-4130-94F1-558B980DC906','BA67FADA-E67A-46AF-9E02-CB5D0CD13281','0314703F-843C-46F1-8887-DF363372523A','A47C6742-C819-4F83-8AF6-E59A7BF34BD9','1CC9063C-52D1-416D-AB69-F25A5F9F7E37','44879B49-3073-4331-B6AD-02777D27C211','C1647046-78CA-48D8-9DFA-08C88776E1B1','B9A99FD3-A407-432F-B414-0287B0D06378','C7B96546-4178-4F07-9C1B-B53D6F878A26','63405BD7-BC77-4496-B27F-D1D7AC5E2799','2135CF18-8E26-44E9-9591-C5739519D51F','9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4','D7B78689-E622-4D1D-A2D9-37858DD3E35F','C5D5AEE2-56A5-4607-901D-33A1383E64B9','BAB07409-E2C1-441B-A187-4A501C20E9D6') group by Fr.FieldID ";
			Guid employeeGuid;
			// TryParse leaves Guid.Empty on a malformed id, so the query then returns no rows and
			// no flag changes.
			Guid.TryParse(employeeID, out employeeGuid);
			IDbDataParameter[] sqlParams = new IDbDataParameter[1];
			sqlParams[0] = DbUtils.MakeGuidInParam("@EmpID", employeeGuid);
			DataTable dt;
			DbUtils.RunSelectCommand(strSql, out dt, sqlParams);
			if (dt != null && dt.Rows.Count > 0)
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// 字段ID
					string fieldID = dt.Rows[i]["FieldID"].ToString().ToUpper();
					// 权限类型
					int rightType = 0;
					try
					{
						// An unparsable right becomes 0.
						rightType = int.Parse(dt.Rows[i]["rightType"].ToString());
					}
					catch
					{
						rightType = 0;
					}
					//进行text控件的控制
					switch (fieldID)
					{
						// Each known field id sets its show/enable flags or the control's
						// Enabled/Visible directly. A right that matches no branch leaves the flag
						// defaults in place, which hide most date fields.
						case "46AADBBE-A802-481F-8CBA-9230D4C64F16"://员工类型
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								// Readable disables the box and Restricted hides it; Modifiable
								// changes nothing because the control is enabled and visible by
								// default.
								txtEmpType.Enabled = false;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								txtEmpType.Visible = false;
							}
							break;
						case "8762B980-A695-4C87-8BF3-B21060D8C920"://入职日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowEnterDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowEnterDate = true;
								IsEnableInputEnterDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowEnterDate = true;
								IsEnableInputEnterDate = true;
							}
							break;
						case "44879B49-3073-4331-B6AD-02777D27C211"://入团日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowEnterGroupDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowEnterGroupDate = true;
								IsEnableInputEnterGroupDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowEnterGroupDate = true;
								IsEnableInputEnterGroupDate = true;
							}
							break;
						case "C1647046-78CA-48D8-9DFA-08C88776E1B1"://入部门日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowEnterDeptDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowEnterDeptDate = true;
								IsEnableInputEnterDeptDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowEnterDeptDate = true;
								IsEnableInputEnterDeptDate = true;
							}
							break;
						case "C5187708-EDE6-4130-94F1-558B980DC906"://到岗日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								// Restricted both hides and locks the arrival date, since these
								// two flags default to true and must be cleared explicitly.
								IsEnableInputIndueDate = false;
								IsShowIndueDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowIndueDate = true;
								IsEnableInputIndueDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowIndueDate = true;
								IsEnableInputIndueDate = true;
							}
							break;

						case "BA67FADA-E67A-46AF-9E02-CB5D0CD13281"://职等
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								// Readable disables and Restricted hides the drop-down itself
								// rather than setting a ViewState flag.
								ddlgrade.Enabled = false;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								ddlgrade.Visible = false;
							}
							break;
						case "0314703F-843C-46F1-8887-DF363372523A"://任职日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowInPositionDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowInPositionDate = true;
								IsEnableInputInPositionDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowInPositionDate = true;
								IsEnableInputInPositionDate = true;
							}
							break;
						case "A47C6742-C819-4F83-8AF6-E59A7BF34BD9"://试用期
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								// Readable keeps the probation box visible but disabled;
								// Restricted hides it; any other right shows it.
								txtProbation.Enabled = false;
								txtProbation.Visible = true;
								IsShowProbation = true;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								txtProbation.Visible = false;
								IsShowProbation = false;
							}
							else
							{
								txtProbation.Visible = true;
								IsShowProbation = true;
							}
							break;
						case "1CC9063C-52D1-416D-AB69-F25A5F9F7E37"://用人单位
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowEmployeementUnitName = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowEmployeementUnitName = true;
								IsEnableInputEmployeementUnitName = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowEmployeementUnitName = true;
								IsEnableInputEmployeementUnitName = true;
							}
							break;
						case "63405BD7-BC77-4496-B27F-D1D7AC5E2799"://调整入团日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowReEnterGroupDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowReEnterGroupDate = true;
								IsEnableInputReEnterGroupDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowReEnterGroupDate = true;
								IsEnableInputReEnterGroupDate = true;
							}
							break;

						case "B9A99FD3-A407-432F-B414-0287B0D06378"://到职日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowJobDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowJobDate = true;
								IsEnableJobDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowJobDate = true;
								IsEnableJobDate = true;
							}
							break;
						case "C7B96546-4178-4F07-9C1B-B53D6F878A26"://职等生效日期
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowJobLevelDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowJobLevelDate = true;
								IsEnableJobLevelDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowJobLevelDate = true;
								IsEnableJobLevelDate = true;
							}
							break;
						case "C5D5AEE2-56A5-4607-901D-33A1383E64B9"://预留
							if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								// Only Restricted hides this field; every other right shows it.
								IsShowReserved = false;
							}
							else
							{
								IsShowReserved = true;
							}
							break;
						//是否资格审核
						case "2135CF18-8E26-44E9-9591-C5739519D51F":
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowIsReview = true;
								IsEnableModifyIsReview = false;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowIsReview = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowIsReview = true;
								IsEnableModifyIsReview = true;
							}
							// The drop-down is disabled whenever the edit flag is false, so a
							// Restricted right also disables it.
							if (!IsEnableModifyIsReview)
							{
								drpIsReview.Enabled = false;
							}
							break;
						//资格审核开始日期
						case "9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4":
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowReviewStartDate = true;
								IsEnableModifyReviewStartDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowReviewStartDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowReviewStartDate = true;
								IsEnableModifyReviewStartDate = true;
							}
							break;
						//资格审核截止日期
						case "D7B78689-E622-4D1D-A2D9-37858DD3E35F":
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								IsShowReviewEndDate = true;
								IsEnableMofidyReviewEndDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowReviewEndDate = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowReviewEndDate = true;
								IsEnableMofidyReviewEndDate = true;
							}
							break;
						//薪资标准
						case "BAB07409-E2C1-441B-A187-4A501C20E9D6":
							if (rightType == (int)FieldAccessMode.Readable)//只读
							{
								// Readable shows the salary standard locked, Restricted hides it,
								// and Modifiable shows it editable.
								IsEnableInputSLType = false;
								IsShowSLType = true;
							}
							else if (rightType == (int)FieldAccessMode.Restricted)//禁用
							{
								IsShowSLType = false;
							}
							else if (rightType == (int)FieldAccessMode.Modifiable)//可写
							{
								IsShowSLType = true;
								IsEnableInputSLType = true;
							}
							break;

						default:
							break;

					}
				}
			}
		}

		/// <summary>
		/// 根据EmployeeID,和表单y号码TableID，来获取用户的权限
		/// </summary>
		/// <param name="employeeID"></param>
		/// <param name="tableID"></param>
		protected int getTableRight(string employeeID, string tableID)
		{
			// Returns the rightType of the first row GetTableRight returns, or 0 when there are no
			// rows or the value does not parse. Both id strings must be valid Guids, because new
			// Guid throws otherwise.
			int rightType = 0;
			TableFactory tableFactory = new TableFactory();
			Guid employeeGuid = new Guid(employeeID);
			Guid tableGuid = new Guid(tableID);
			DataTable dt = tableFactory.GetTableRight(employeeGuid, tableGuid);
			if (dt != null && dt.Rows.Count > 0)
			{
				try
				{
					rightType = int.Parse(dt.Rows[0]["rightType"].ToString());
				}
				catch
				{
					rightType = 0;
				}
			}
			return rightType;
		}

		/// <summary>
		/// 调岗信息的初始化
		/// </summary>
		private void initTransfer(Guid emid)
		{
			// Transfer details are shown only when at least two rows exist; the first two rows are
			// each passed to tempInitTransfer.
			DataTable dt = Employee.GetTransferInfo(emid);
			if (dt == null || dt.Rows.Count < 2)
			{
				isShowTransferInfo = false;
			}
			else
			{
				isShowTransferInfo = true;
				DataRow row = dt.Rows[0];
				tempInitTransfer(row);
				if (dt.Rows.Count > 1)
				{
					row = dt.Rows[1];
					tempInitTransfer(row);
				}
			}
		}

		private void tempInitTransfer(DataRow row)
		{
			// A temptransfertype of "0" fills the outgoing position; any other value fills the
			// incoming one. Convert.ToInt16 turns values such as a boolean true into 1, so the
			// "1"/"0" string checks work for bit columns.
			if (row["temptransfertype"].ToString() == "0")
			{
				this.txttransferoutposition.Text = row["name"].ToString();

				// For the outgoing row, a primary position shows one unit label. A non-primary one
				// shows the other label and also fills the two count-inclusion answers.
				if (Convert.ToInt16(row["isprimary"]).ToString() == "1")
				{
					this.txttransferunit.Text = HRResource.GetResource("借调调出组织单元", "009019031752");
				}
				else
				{
					this.txttransferunit.Text = HRResource.GetResource("借调调入组织单元", "009019031753");

					if (Convert.ToInt16(row["isinludedinunitcount"]).ToString() == "1")
						this.txttransferinunitnum.Text = HRResource.GetResource("是", "009019030779");
					else
						this.txttransferinunitnum.Text = HRResource.GetResource("否", "009019028242");

					if (Convert.ToInt16(row["isinludedinpositionsetting"]).ToString() == "1")
						this.txttransferinpositionnum.Text = HRResource.GetResource("是", "009019030779");
					else
						this.txttransferinpositionnum.Text = HRResource.GetResource("否", "009019028242");
				}
			}
			else
			{
				this.txttransferinposition.Text = row["name"].ToString();

				// For the incoming row, the count-inclusion answers are filled only when the
				// position is not primary.
				if (Convert.ToInt16(row["isprimary"]).ToString() == "0")
				{
					if (Convert.ToInt16(row["isinludedinunitcount"]).ToString() == "1")
						this.txttransferinunitnum.Text = HRResource.GetResource("是", "009019030779");
					else
						this.txttransferinunitnum.Text = HRResource.GetResource("否", "009019028242");

					if (Convert.ToInt16(row["isinludedinpositionsetting"]).ToString() == "1")
						this.txttransferinpositionnum.Text = HRResource.GetResource("是", "009019030779");
					else
						this.txttransferinpositionnum.Text = HRResource.GetResource("否", "009019028242");
				}
			}
		}

		/// <summary>
		/// Always stops the current job level at lastStopDate and records that. A date-only change
		/// then starts the same level on the same recorder. A level change starts the new level on
		/// a second recorder only when the page's JobLevelName is not empty, so clearing the level
		/// records just the stop.
		/// </summary>
		private void UpdateJobLevelHistoryRecord(bool isUpdateDateBySameJobLevel, Guid empId, string lastReason, DateTime lastStopDate, string newJobName, string newJobLevelName, DateTime newStartDate, string newJobCategory, string newJobSystem, string newJobLevelReason)
		{
			Employee emp = new Employee(empId);
			JobLevelRecorder JobLevelRecoder = new JobLevelRecorder();
			JobLevelRecoder.OperatorID = WebUtils.CurrentUser.ID;
			JobLevelRecoder.StopJobLevel(emp, lastReason, lastStopDate);
			JobLevelRecoder.Record();

			if (isUpdateDateBySameJobLevel)
			{
				JobLevelRecoder.StartJobLevel(emp, newJobName, newJobLevelName, newStartDate, newJobCategory, newJobSystem, newJobLevelReason);
				JobLevelRecoder.Record();
			}
			else
			{
				//添加一种情况：当员工原本基础信息里没有职等的时候，修改职等记录只会有“停职等”，这样等于这次不是由职等变化的记录
				//所以要添加这次职等变化的记录。
				if (JobLevelName != string.Empty)
				{
					JobLevelRecorder JobLevelRecoder2 = new JobLevelRecorder();
					JobLevelRecoder2.OperatorID = WebUtils.CurrentUser.ID;
					JobLevelRecoder2.StartJobLevel(emp, newJobName, newJobLevelName, newStartDate, newJobCategory, newJobSystem, newJobLevelReason);
					JobLevelRecoder2.Record();
				}
			}
		}

		/// <summary>
		/// 初始化是否资格审核下拉列表
		/// </summary>
		private void InitDrpIsReview()
		{
			// Builds the review choices as a blank item, "1" and "0"; initReviewInfo and
			// Button1_Click use those values.
			drpIsReview.Items.Clear();
			drpIsReview.Items.Add(new ListItem("", ""));
			drpIsReview.Items.Add(new ListItem(HRResource.GetResource("是", "009019030779"), "1"));
			drpIsReview.Items.Add(new ListItem(HRResource.GetResource("否", "009019028242"), "0"));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Runs InitializeComponent during Init so the Load, button and server-change handlers are
		/// attached before those events fire.
		/// </summary>
		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.hdPositionID.ServerChange += new System.EventHandler(this.hdPositionID_ServerChange);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		protected Button Button1;
		protected HtmlGenericControl cerfinfo;
		protected Button Button2;
		protected Button Button3;
		protected Button Button4;
		protected Label msg;
		/// <summary>
		/// Item values are job-level id strings, plus a placeholder whose value is the empty
		/// string.
		/// </summary>
		protected DropDownList ddlgrade;
		protected TextBox txtpostion;
		/// <summary>
		/// These hidden fields carry dates as short date strings, or empty for no date, from the
		/// first load to Button1_Click.
		/// </summary>
		protected HtmlInputHidden hdEnterDate;
		protected HtmlInputHidden hdIndueDate;
		/// <summary>
		/// 任职日期
		/// </summary>
		protected HtmlInputHidden hdInPositionDate;
		/// <summary>
		/// Besides holding the primary position id, changes to this field raise ServerChange, which
		/// rebuilds the grade list.
		/// </summary>
		protected HtmlInputHidden hdPositionID;
		/// <summary>
		/// 所属组织单元ID
		/// </summary>
		protected HtmlInputHidden hdEmploymentUnitID;
		protected TextBox txtCompanySur;
		protected TextBox txtCompany;
		protected TextBox txtDepartment;
		/// <summary>
		/// 所属组织单元
		/// </summary>
		protected TextBox txtEmploymentUnitName;
		protected TextBox txtUpPostion;
		protected TextBox txtJob;
		/// <summary>
		/// 岗位性质
		/// </summary>
		protected TextBox txtPositionTypeProperty;
		/// <summary>
		/// 岗位性质年限
		/// </summary>
		protected TextBox txtPositionTypeLongevity;
		/// <summary>
		/// Configured on first load with the TableID request value and the employee id, and saved
		/// in Button1_Click when its access mode allows.
		/// </summary>
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl SingletonInput;
		/// <summary>
		/// 显示调试信息
		/// </summary>
		protected Literal initm;
		/// <summary>
		/// 显示js脚本内容
		/// </summary>
		protected Literal ltscript;
		protected HtmlInputHidden psid;
		/// <summary>
		/// 员工编号Guid
		/// </summary>
		protected Guid m_emid;
		/// <summary>
		/// 员工类型
		/// </summary>
		protected String m_empType;
		/// <summary>
		/// 权限变量
		/// </summary>
		protected Guid m_ownerid;
		/// <summary>
		/// Assigned only on first load; on postbacks it keeps its default null.
		/// </summary>
		protected string outOfPositionReportName;
		/// <summary>
		/// 上级：显示上级姓名
		/// </summary>
		protected System.Web.UI.WebControls.DataList dlup;
		/// <summary>
		/// 入团日期躲起来了，但是需要用到
		/// </summary>
		protected HtmlInputHidden hdEnterGroupDate;

		/// <summary>
		/// 入团日期
		/// </summary>
		protected TextBox txtGroupSur;

		/// <summary>
		/// 进部门日期，已取消
		/// </summary>
		protected HtmlInputHidden hdEnterDeptDate;
		/// <summary>
		/// 本次司龄
		/// </summary>
		protected TextBox txtDeptSur;
		//被内藏着
		protected HtmlInputHidden hdReEnterGroupDate;
		/// <summary>
		/// 借调调出岗位
		/// </summary>
		protected TextBox txttransferoutposition;
		/// <summary>
		/// 借调调入岗位
		/// </summary>
		protected TextBox txttransferinposition;
		/// <summary>
		/// 计入调入组织单元人数
		/// </summary>
		protected TextBox txttransferinunitnum;
		/// <summary>
		/// 计入调入岗位设置人数
		/// </summary>
		protected TextBox txttransferinpositionnum;
		/// <summary>
		/// 调动组织单元
		/// </summary>
		protected TextBox txttransferunit;
		/// <summary>
		/// 记录调动时信息集合同步回来的值（跨页面传值）
		/// </summary>
		protected HtmlInputHidden hdSalarySyn;
		/// <summary>
		/// 显示到职日期Hidden
		/// </summary>
		protected HtmlInputHidden hdInJobDate;
		/// <summary>
		/// 员工性质
		/// </summary>
		protected TextBox txtEmpType;
		/// <summary>
		/// Holds the employee type as set on first load; Button1_Click parses it with Byte.Parse
		/// and has no fallback.
		/// </summary>
		protected HtmlInputHidden hdEmpTypeValue;
		/// <summary>
		/// Compared in Button1_Click with the OldInJobLevelDate snapshot to detect a change of the
		/// job-level effective date.
		/// </summary>
		protected HtmlInputHidden hdInJobLevelDate;
		protected TextBox txtEmpJobGrade;
		/// <summary>
		/// Filled by InitDrpIsReview on first load; its selected value is passed unchanged to the
		/// update as the review choice.
		/// </summary>
		protected DropDownList drpIsReview;
		protected HtmlInputHidden hdReviewStartDate;
		protected HtmlInputHidden hdReviewEndDate;
		/// <summary>
		/// Salary-standard id string, empty when none; Button1_Click saves Guid.Empty in that case.
		/// </summary>
		protected HtmlInputHidden hdSLTypeID;
		protected TextBox txtSLTypeName;

		/// <summary>
		/// 部门组织单元全称
		/// </summary>
		protected TextBox txtUnitFullName;
		/// <summary>
		/// 人事组织单元全称
		/// </summary>
		protected TextBox txtHireUnitFullName;


	}
}
