/*
 * Fills in the advanced filter form for a salary-grade scheme, and does most of its work on the
 * first request only. When a SchemaId is in the query string, the form is restored from that
 * scheme's HighLevels string. That string is '~'-separated, and its positions map to the status
 * checkboxes, the update flag, the unit, the job and three version id/name pairs. Without a
 * SchemaId, the form defaults to the first status and to the user's own unit if that unit is
 * inside the permission ranges, else to the first range. Checkbox captions are set on every
 * request, and the joined ranges are kept in view state through RangesCode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade ;
using System.Web.Configuration ;
using Kingdee.ERP.HRMS.SystemFrameworks ;
using Kingdee.HR.Base ;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem ;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLGradeSchemeAdvance 的摘要说明。
	/// </summary>
	public class SLGradeSchemeAdvance : KDBasePage
	{
        protected System.Web.UI.WebControls.TextBox txtDept;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.WebControls.TextBox txtjob;
        protected System.Web.UI.WebControls.CheckBox ckb1;
        protected System.Web.UI.WebControls.CheckBox ckb2;
        protected System.Web.UI.WebControls.CheckBox ckb3;
        protected System.Web.UI.WebControls.CheckBox ckb4;
        protected System.Web.UI.WebControls.CheckBox ckb5;
        protected System.Web.UI.WebControls.CheckBox ckbcover;
        protected System.Web.UI.WebControls.TextBox txtGradeVerName;
        protected System.Web.UI.WebControls.TextBox txtSPointVerName;
        protected System.Web.UI.WebControls.TextBox txtSPRuleVerName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltdesc;
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden GradeVerGUID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SPointVerGUID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SPRuleVerGUID;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLGradeSchemeAdvance));

            // Captions are reassigned on every request, postbacks included, so they follow the
            // current resource language.
            ckb1.Text = HRResource.GetResource("在职", "009024037405");
            ckb2.Text = HRResource.GetResource("离职", "009024037406");
            ckb3.Text = HRResource.GetResource("离退休", "009024037407");
            ckb4.Text = HRResource.GetResource("在职", "009024037408");
            ckb5.Text = HRResource.GetResource("不在职", "009024037409");
            ckbcover.Text = HRResource.GetResource("更新薪酬属性", "009024037402");
            // The script literal is emptied on each request so no script set into it earlier is
            // written out again.
            ltscript.Text = "";
            ltdesc.Text = HRResource.GetResource("    说明：“更新薪酬属性”选中后，定级计算将按照项目页签中选择的薪酬属性，自动更新“定级版本”的数据。", "009024037410");

			if (!IsPostBack)
			{
                // The value returned here is handed to LogEnd at the end of this block; an
                // exception on the way skips that call.
                int startTime = SystemManager.K3Log.LogStart(this); 
				schemeid.Value = Request["SchemaId"];

				#region 权限判断
				Guid pmeId = new Guid("54ebf8d1-2993-4f4e-bee6-82efa8f05352");
				// These ranges are used as organizational unit codes below, both to test the
				// user's own unit and as a fallback unit, and are then joined into RangesCode.
				string[] allowRangs = WebUtils.GetUserPermissionRanges(pmeId);
				#endregion	

                ReportRefData refData = new ReportRefData("SalaryPointGradeFilter");
                DataTable dtMultiData = refData.MultiTableInfo;

             
                for (int i = 0; i < dtMultiData.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    switch (this.Session["CurrentLanguage"].ToString().ToLower())
                    {
                        case "en":
                            {
                                li.Text = dtMultiData.Rows[i]["TableEnName"].ToString();
                                break;
                            }
                        case "zh-cht":
                            {
                                li.Text = dtMultiData.Rows[i]["TableChtName"].ToString();
                                break;
                            }
                        default:
                            {
                                li.Text = dtMultiData.Rows[i]["TableName"].ToString();
                                break;
                            }
                    }
                    li.Value = dtMultiData.Rows[i]["TableID"].ToString();
                }


				Guid companyId = Guid.Empty ;
				companyId = BaseFramework.ID ;
				
				#region 获取当前用户所在的组织
				// The unit is picked in order: the employee's department, then the company, then
				// the unit with code "KD01" under the current company id.
				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(System.Web.HttpContext.Current.User.Identity.Name);
				Employee emp = user.Owner ;
				string unitCode = "";
                string unitName = "";
                if (emp.Department != null)
                {
                    unitCode = ((OrganizationalUnit)emp.Department).Code;
                    unitName = ((OrganizationalUnit)emp.Department).Name;
                }
                else if (emp.Company != null)
                {
                    unitCode = ((OrganizationalUnit)emp.Company).Code;
                    unitName = ((OrganizationalUnit)emp.Company).Name;
                }
                else
                {
                    OrganizationalUnit currUnit = OrganizationalUnit.GetOrganizationalUnit(companyId, "KD01");
                    unitCode = currUnit.Code;
                    unitName = currUnit.Name;
                }

				#endregion
				// A saved scheme is restored only when SchemaId is present and non-empty; new Guid
				// throws if it is not a valid GUID.
				if (Request["SchemaId"] != null && Request["SchemaId"]!="")
				{
                    FilterSchema schema1 = new FilterSchema(new Guid (Request["SchemaId"]));
                    // Positions in HighLevels are fixed: 0 holds status codes, 1 the update flag,
                    // 2 and 3 the unit name, 5 and 6 the job id and name, 8 and 9 the unit code,
                    // 10 to 12 the version GUIDs and 13 to 15 their names; 4 and 7 are not read
                    // here.
                    string[] args = schema1.HighLevels.Split('~');
                    try
                    {
                        // The first two positions are read inside empty catches, so a malformed or
                        // missing value just leaves those checkboxes as they were.
                        SetSchemaEmpStatus(args[0]);
                    }
                    catch { }
                    try
                    {
                        // Only the value 1 checks the update box; any other number leaves it as it
                        // is.
                        if (Convert.ToInt32(args[1].ToString()) == 1)
                        {
                            this.ckbcover.Checked = true;
                        }
                    }
                    catch { }
                    // Position 3 is used when non-empty, else position 2, and the unit code
                    // likewise prefers 9 over 8. These reads are outside any try, so HighLevels
                    // must split into at least 16 parts or an IndexOutOfRangeException escapes.
                    this.txtCompany.Text = args[3]==""?args[2]:args[3];
                    this.unitcode.Value = args[9] == "" ? args[8] : args[9];
                    this.jobid.Value = args[5];
                    this.txtjob.Text = args[6];
                    this.GradeVerGUID.Value = args[10];
                    this.SPointVerGUID.Value = args[11];
                    this.SPRuleVerGUID.Value = args[12];
                    this.txtGradeVerName.Text = args[13];
                    this.txtSPointVerName.Text = args[14];
                    this.txtSPRuleVerName.Text = args[15];
				}
				else
				{
					// A new scheme starts with only the first status box checked.
					this.ckb1.Checked = true;
					Boolean isInRange = false;
                    foreach (string ax in allowRangs)
					{
						// Matching is a case-insensitive substring test. Unit code "01.02.03" is
						// in range for range "01.02", and also for "02", because IndexOf finds it
						// at position 3.
						if (unitCode.ToUpper().IndexOf(ax.ToUpper()) != -1)
						{
							isInRange = true;
							break;
						}
					}
					if (isInRange)
					{
                        txtCompany.Text = unitName;
						this.unitcode.Value = unitCode;
					}
					else
					{
						// When no range matches, the first range is used. This path therefore
						// needs at least one range, and an empty array throws here.
						OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(companyId, allowRangs[0]);
						txtCompany.Text = unit.Name;						
						this.unitcode.Value = allowRangs[0];
					}
				}

                string strAllowRange = string.Empty;
                // Joins the ranges with commas: {"01","03"} gives "01,03", and no ranges give an
                // empty string.
                foreach(string strRange in allowRangs)
                {
                    if (strAllowRange != string.Empty)
                    {
                        strAllowRange += ",";
                    }
                    strAllowRange += strRange;
                }
                RangesCode = strAllowRange;
                SystemManager.K3Log.LogEnd(startTime, 0);
            }
		}

        #region 属性
        /// <summary>
        /// Kept in view state so the ranges joined on the first request survive postbacks; when
        /// unset it reads as an empty string.
        /// </summary>
        protected string RangesCode
        {
            
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        #endregion
        /// <summary>
        /// Ticks the status box for each comma-separated code: 1, 2 and 3 map to the first three
        /// boxes, 100 to the fourth and 4 to the fifth, while 0 and unknown codes are ignored.
        /// Boxes are only checked, never cleared, so "1,100" checks the first and fourth and leaves
        /// the rest unchanged.
        /// </summary>
        private void SetSchemaEmpStatus(string strstatus)
        {
            string[] status = strstatus.Split(',');
            foreach (string status1 in status)
            {
                switch (status1)
                {
                    case "0":
                        break;
                    case "1":
                        this.ckb1.Checked = true;
                        break;
                    case "2":
                        this.ckb2.Checked = true;
                        break;
                    case "3":
                        this.ckb3.Checked = true;
                        break;
                    case "100":
                        this.ckb4.Checked = true;
                        break;
                    case "4":
                        this.ckb5.Checked = true;
                        break;
                    default:
                        break;
                }
            }
        }



		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler
		/// is in place before the page's Load phase.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
