/*
 * Advanced filter page for the salary-point grade report and its apply-mode detail reports. On the
 * first load it picks a menu id from the advance and Type parameters and checks the license in
 * apply mode. It then checks permission and fetches the user's range codes, stopping with an alert
 * if there are none. It works out a default unit and fills the form either from a saved
 * FilterSchema or from defaults. Finally it keeps the range codes in ViewState. Postbacks only
 * refresh the checkbox labels and clear ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;


namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLGradeReportAdvance 的摘要说明。
	/// </summary>
	public partial class SLGradeReportAdvance : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtDept;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.WebControls.TextBox txtjob;
        protected System.Web.UI.WebControls.CheckBox ckb1;
        protected System.Web.UI.WebControls.CheckBox ckb2;
        protected System.Web.UI.WebControls.CheckBox ckb3;
        protected System.Web.UI.WebControls.CheckBox ckb4;
        protected System.Web.UI.WebControls.CheckBox ckb5;
        protected System.Web.UI.WebControls.TextBox txtGradeVerName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Comma-joined range codes kept in ViewState so they survive postbacks, or empty before
        /// they are set. For example, codes {"01","02"} are stored as "01,02".
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden GradeVerGUID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden advType;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLGradeReportAdvance));
            // Labels are set on every request, including postbacks, because they are assigned
            // outside the IsPostBack check.
            ckb1.Text = HRResource.GetResource("在职", "009024037405");
            ckb2.Text = HRResource.GetResource("离职", "009024037406");
            ckb3.Text = HRResource.GetResource("离退休", "009024037407");
            ckb4.Text = HRResource.GetResource("在职", "009024037408");
            ckb5.Text = HRResource.GetResource("不在职", "009024037409");

            // Cleared on every request so that a script written on an earlier response is not sent
            // again with the Literal's persisted state.
            this.ltscript.Text = string.Empty;

            if (!this.Page.IsPostBack)
            {
                // Paired with LogEnd at the end of this block. The early returns for a failed
                // license check, missing permission or empty ranges leave it without a matching
                // LogEnd.
                int BeginTime = SystemManager.K3Log.LogStart(this);

                schemeid.Value = Request["SchemaId"];
                
                //默认对应的菜单权限ID
                advType.Value = "Report";
                // Report mode checks permission against this default menu id. Apply mode may
                // replace it below, depending on Type.
                String menuGUID = "6353972c-486f-4500-a608-6b2ae94e271f";

                // Apply mode is chosen only by advance=apply. Any other value, or no value, keeps
                // report mode with advType "Report".
                if (Request["advance"] != null && Request["advance"] == "apply")
                {
                    try
                    {
                        // If the license check throws, the user is sent to the error page and
                        // loading stops before any permission lookup.
                        SystemManager.LoginLib.CheckDog("epa");
                    }
                    catch (Exception ex)
                    {
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                    // SLRptDefGradeDetail and SLRptDefValueDetail each map to their own menu id.
                    // Any other Type keeps the default id but still switches advType to "apply".
                    if (Request["Type"] != null && Request["Type"] == "SLRptDefGradeDetail")
                    {
                       menuGUID = "ee953841-f48b-4524-9a6e-b4988e029671";  
                    }
                    else if (Request["Type"] != null && Request["Type"] == "SLRptDefValueDetail")
                    {
                        menuGUID = "a52e7ab9-4486-4971-8940-901dfd9f77c1";
                    }
                    advType.Value = "apply";
                }                                
                Guid nMenuId = new Guid(menuGUID);
                
                // Without permission on the chosen menu, the user is redirected to the error page
                // with a URL-encoded message.
                if (!WebUtils.ValidatePermission(nMenuId))
                {
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037157"));
                    Response.Redirect(url);
                    return;
                }

                String[] rangeCodes = WebUtils.GetUserPermissionRanges(nMenuId);
                // Stores the menu id in Session so that later requests can read which menu was
                // checked.
                this.Session["CurrentSelectedMenuId"] = nMenuId.ToString();
                // An empty range list stops the page with an alert script. Report mode then sends
                // the parent to the report main page, and apply mode goes back in history.
                // Response.End ends the response so nothing after this runs.
                if (rangeCodes.Length == 0)
                {
                    string strscript = "";
                    if (advType.Value == "Report")
                    {
                        strscript = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009024037414") + "');parent.self.location = '../Report/WebReport_Main.aspx?ReportType=91';</script>";
                    }
                    else
                    {
                        strscript = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009024037414") + "');window.history.back();</script>";
                    }
                    Response.Write(strscript);
                    Response.End();
                    return;
                }                

                ReportRefData refData = new ReportRefData("SalaryPointGradeFilter");
                DataTable dt = refData.MultiTableInfo;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();

                    // The language stored in Session picks the caption column: zh-cht gives
                    // TableChtName, en gives TableEnName, and anything else gives TableName.
                    switch (this.Session["CurrentLanguage"].ToString().ToLower())
                    {
                        case "zh-chs":
                            li.Text = dt.Rows[i]["TableName"].ToString();
                            break;
                        case "en":
                            li.Text = dt.Rows[i]["TableEnName"].ToString();
                            break;
                        case "zh-cht":
                            li.Text = dt.Rows[i]["TableChtName"].ToString();
                            break;
                        default:
                            li.Text = dt.Rows[i]["TableName"].ToString();
                            break;
                    }

                    li.Value = dt.Rows[i]["TableID"].ToString();
                }

                Guid CompanyID = Framework.BaseFramework.ID;
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(HttpContext.Current.User.Identity.Name);
                Employee emp = user.Owner;

                // Fallback chain for the default unit. The employee's department is used first,
                // then their company, then the organizational unit with code "KD01" under the
                // current framework id.
                String dwCode, dwName;
                if (emp.Department != null)
                {
                    dwCode = ((OrganizationalUnit)emp.Department).Code;
                    dwName = ((OrganizationalUnit)emp.Department).Name;
                }
                else if( emp.Company != null)
                {
                    dwCode = ((OrganizationalUnit)emp.Company).Code;
                    dwName = ((OrganizationalUnit)emp.Company).Name;
                }else{
                    OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(CompanyID, "KD01");
                    dwCode = orgUnit.Code;
                    dwName = orgUnit.Name;
                }
                //加载默认数据
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema Schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    
                    string highschem = Schema.HighLevels ;
                    
                    // Fields are separated by '~'. Index 0 holds the status list, 1 the company
                    // text, 6 the unit code, 2 the job id, 3 the job text, 7 the grade version id
                    // and 8 its name. The string therefore needs at least nine fields.
                    string[] strHigh = highschem.Split('~');

                    // Any exception while restoring the statuses is ignored, so the company, job
                    // and grade version fields still load.
                    try
                    {
                        SetSchemaEmpStatus(strHigh[0]);
                    }
                    catch
                    {
                    }

                    txtCompany.Text = strHigh[1];
                    unitcode.Value = strHigh[6];

                    jobid.Value = strHigh[2];
                    txtjob.Text = strHigh[3];

                    GradeVerGUID.Value = strHigh[7];
                    txtGradeVerName.Text = strHigh[8];
                }
                   
                else
                {
                    // Without a schema, the ckb1 status is checked by default and the user's own
                    // unit is used only if its code falls within the permitted ranges.
                    ckb1.Checked = true;
                    bool isdwcontains = false;
                    foreach (string key in rangeCodes)
                    {
                        // Case-insensitive substring test. For example, dwCode "0102" contains
                        // range "01", so the user's unit is kept. If no range matches, the unit of
                        // the first range code is used instead.
                        if (dwCode.ToUpper().IndexOf(key.ToUpper()) != -1)
                        {
                            isdwcontains = true;
                            break;
                        }
                    }

                    if (isdwcontains)
                    {
                        txtCompany.Text = dwName;
                        unitcode.Value = dwCode;
                    }
                    else
                    {
                        OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(CompanyID, rangeCodes[0]);
                        txtCompany.Text = org.Name;
                        unitcode.Value = rangeCodes[0];
                    }
                }     
                string strPersons = string.Empty;
                // Joins the codes with commas and no trailing separator. For example, "01", "02",
                // "05" gives "01,02,05".
                foreach (String strCode in rangeCodes)
                {
                    if (strPersons != String.Empty)
                    {
                        strPersons += "," + strCode;
                    }
                    else
                    {
                        strPersons = strCode;
                    }
                }
                
                RangesCode = strPersons;
                SystemManager.K3Log.LogEnd(BeginTime, 0);
            }
		}

        /// <summary>
        /// Maps a comma-separated status list onto the checkboxes: "1", "2" and "3" check ckb1 to
        /// ckb3, "100" checks ckb4 and "4" checks ckb5. "0" and unknown codes are ignored, and
        /// boxes are only ever checked, never cleared. For example, "1,100" checks ckb1 and ckb4.
        /// </summary>
        private void SetSchemaEmpStatus(string strstatus)
        {
            string[] strs =strstatus.Split(',');
            
            for (int i = 0; i < strs.Length; i++)
            {
                switch (strs[i])
                {
                    case "0":
                        break;
                    case "1":
                        ckb1.Checked = true;
                        break;
                    case "2":
                        ckb2.Checked = true;
                        break;
                    case "3":
                        ckb3.Checked = true;
                        break;
                    case "100":
                        ckb4.Checked = true;
                        break;
                    case "4":
                        ckb5.Checked = true;
                        break;
                }
            }
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// 
            
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		#endregion


	}
}
