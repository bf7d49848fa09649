/*
 * Backs the static analysis page for appraisal results. On the first request it fixes the page's
 * permission GUID, resolves the user's range code for it, and, when a SchemaId is given, refills
 * the job and actor pickers from the saved filter schema. Both permission values are kept in
 * ViewState, so postbacks reuse them without recomputing. The schema's stat mode has the shape
 * "job~actor", and each part has the shape "name,id".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService.WorkFlow;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核结果表分析--静态分析页面
    /// </summary>
    public class AppraisalResultReport_Static : KDBasePage
    {
        protected TextBox txtJobName;
        protected HtmlInputHidden hdjobid;
        protected TextBox txtActor;
        protected HtmlInputHidden hdActorId;

        #region 权限控制
        /// <summary>
        /// Returns an empty string until a value is set, so code that reads it before the first
        /// load gets no null.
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
        /// <summary>
        /// 权限控制字符串
        /// </summary>
        protected System.Guid PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    // Stored as a Guid but read back through its string form. Returns Guid.Empty
                    // when nothing is stored.
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Appraisal.AppraisalResultReport_Static));
            // Permission and schema values are computed only on the first request. Postbacks read
            // them back from the ViewState-backed properties.
            if (!IsPostBack)
            {

                //权限控制
                PermissionString = new System.Guid ("B45EFFB5-0C35-443A-87CE-044131886E8B");
                System.Guid[] permissionIds = new System.Guid[] { PermissionString };
                // The range code comes from a single-element array that holds only this page's
                // permission id.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(permissionIds);

                // With no SchemaId, or an empty one, the pickers stay blank.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    SchemaContentParser parser = new SchemaContentParser(schema.Content, false);

                    string statMode = parser.StatMode.InnerText.Trim();
                    // For example, "J,1~A,2" gives txtJobName "J", hdjobid "1", txtActor "A" and
                    // hdActorId "2". Each non-empty part must hold a comma, because index 1 is
                    // read.
                    string[] statModes = statMode.Split('~');
                    if (statModes[0] != "")
                    {
                        string[] jobs = statModes[0].Split(',');
                        this.txtJobName.Text = jobs[0];
                        this.hdjobid.Value = jobs[1];
                    }
                    // The stat mode must contain a '~' for this index to exist. An empty actor
                    // part leaves the actor fields untouched.
                    if (statModes[1] != "")
                    {
                        string[] actors = statModes[1].Split(',');
                        txtActor.Text = actors[0];
                        hdActorId.Value = actors[1];
                    }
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
