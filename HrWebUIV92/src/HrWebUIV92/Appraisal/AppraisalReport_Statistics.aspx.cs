/*
 * Filter page for the appraisal statistics report. On the first request it picks a permission
 * feature from the menu that opened it and stores the resulting range code. When a saved filter
 * schema is named, it also refills the filter controls from that schema. The schema's StatMode
 * text is a '~'-joined list holding the dimission flag, then job, appraisee, solution and unit,
 * each as "name,id". RangesCode and PermissionString live in ViewState so they persist across
 * postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 绩效统计报表
    /// </summary>
    public class AppraisalReport_Statistics : Kingdee.HR.Base.KDBasePage
    {
        protected TextBox txtJobName;
        protected HtmlInputHidden hdjobid;
        protected TextBox txtUnitName;
        protected HtmlInputHidden hdunitid;
        protected TextBox txtActor;
        protected HtmlInputHidden hdActorId;
        protected TextBox txtSortSolution;
        protected HtmlInputHidden hdSortSolutionId;
        protected HtmlInputHidden hdDimission;

        #region deleteSelectTarget
        /// <summary>
        /// Range code for the chosen feature; it reads as empty until Page_Load stores one.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// Stored as a Guid and read back by parsing its string form; Guid.Empty means no feature
        /// has been chosen yet.
        /// </summary>
        protected Guid PermissionString
        {
            get
            {
                if (this.ViewState["PermissionString"] != null)
                {
                    return new Guid(this.ViewState["PermissionString"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["PermissionString"] = value;
            }
        }
        #endregion
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AppraisalReport_Statistics));
            if (!IsPostBack)
            {
                //必须在菜单中明确知道高级查询的菜单来源,不能简单看对应的Tab是个人的还是组织的,这样会出现权限错误
                if (Request["advance"] == "menuPersonal")
                {
                    PermissionString = new Guid("d949fb8d-9165-4ba8-88b5-f04ae738f5b0"); // pagelet menu permissions table GUID  个人
                }
                else if (Request["advance"] == "menuOrgUnit")
                {
                    PermissionString = new Guid("7e2e511f-c25f-49fe-9365-3fd9a4151462"); // pagelet menu permissions table GUID  组织
                }
                else
                {
                    // A missing or unrecognised advance value lands here; only the exact values
                    // menuPersonal and menuOrgUnit select the other two features.
                    PermissionString = new Guid("3d183818-b506-4b70-b468-344b07e0a730"); // pagelet menu permissions table GUID  其他默认为员工IDO显示条件
                }

                Guid[] feature = new Guid[1];
                feature[0] = PermissionString;
                // The range code is derived from the single feature chosen above.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(feature);

                #region 初始化显示条件
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema filterSchema = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(new Guid(Request["SchemaId"]));
                    // The parser reads the schema's stored content, and its StatMode node holds
                    // the saved statistics filter.
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser parser = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser(filterSchema.Content, false);

                    string filterModeIDsStr = parser.StatMode.InnerText.Trim();//过滤模板IO的字符串
                    // An empty filter leaves the controls as rendered; the return only skips the
                    // rest of this block, which is also the end of Page_Load.
                    if (filterModeIDsStr == "")
                    {
                        return;
                    }

                    // Positions are 0 dimission flag, 1 job, 2 appraisee, 3 solution, 4 unit. For
                    // example, "dimission~Clerk,j1~~~Sales,u1" sets the flag, fills job and unit,
                    // and leaves appraisee and solution untouched.
                    string[] IDStrings = filterModeIDsStr.Split('~');

                    #region 在职状态
                    // Only the exact word dimission sets the hidden flag; any other value clears
                    // it.
                    if (IDStrings[0] == "dimission")
                    {
                        hdDimission.Value = "dimission";
                    }
                    else
                    {
                        hdDimission.Value = "";
                    }
                    #endregion

                    #region 职位
                    if (IDStrings[1] != "")
                    {
                        // Each entry is split on the comma: the first part is shown in the text
                        // box and the second goes to the hidden id field.
                        string[] jobstr = IDStrings[1].Split(',');
                        txtJobName.Text = jobstr[0];
                        hdjobid.Value = jobstr[1];
                    }
                    #endregion
                    #region 被评估人
                    if (IDStrings[2] != "")
                    {
                        string[] actor = IDStrings[2].Split(',');
                        txtActor.Text = actor[0];
                        hdActorId.Value = actor[1];
                    }
                    #endregion
                    #region 所属方案
                    //所属方案
                    if (IDStrings[3] != "")
                    {
                        string[] actor = IDStrings[3].Split(',');
                        txtSortSolution.Text = actor[0];
                        hdSortSolutionId.Value = actor[1];
                    }
                    #endregion

                    #region 所属组织
                    if (IDStrings[4] != "")
                    {
                        string[] jobstr = IDStrings[4].Split(',');
                        txtUnitName.Text = jobstr[0];
                        hdunitid.Value = jobstr[1];
                    }
                    #endregion
                }
                #endregion
            }
        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
