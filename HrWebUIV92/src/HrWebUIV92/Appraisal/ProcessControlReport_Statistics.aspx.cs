/*
 * Prepares the filter fields of a process-control statistics report. On the first request a
 * permission id is chosen from the advance request value and turned into permission range codes,
 * which are kept in ViewState for later postbacks. When SchemaId is given, the saved filter schema
 * is parsed and its stat mode text fills the position, evaluator and unit fields and the
 * completed-records checkbox. Each name goes to a text box and its id to the hidden field beside
 * it. Nothing else runs on postbacks, so ViewState carries the values.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// ProcessControlReport_Statistics 的摘要说明。
    /// </summary>
    public class ProcessControlReport_Statistics : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtJobName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdjobid;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;
        protected System.Web.UI.WebControls.TextBox txtActor;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActorId;
        protected System.Web.UI.WebControls.CheckBox ckbComplete;
        /// <summary>
        /// Empty string until set on the first request.
        /// </summary>
        protected String RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }

        }
        /// <summary>
        /// Holds a Guid despite its name; Guid.Empty until the first request sets it.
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
            set { this.ViewState["PermissionString"] = value; }

        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ProcessControlReport_Statistics));

            if (!IsPostBack)
            {
                this.ckbComplete.Text = HRResource.GetResource("显示评价状态完成记录", "009036043387");

                // Each advance value picks its own permission; any other or missing value falls to
                // the last branch.
                if (Request["advance"] == "menuPersonal")
                {
                    PermissionString = new Guid("5DC8AD71-4A43-42D6-8E94-228960D937EF");

                }
                else if (Request["advance"] == "menuOrgUnit")
                {
                    PermissionString = new Guid("8B1503D0-268A-4B52-813D-714FB2694E94");

                }
                else if (Request["advance"] == "menuCustomSurvey")
                {
                    PermissionString = new Guid("697cf6d7-e83a-4010-91f0-87c17001fd69");

                }
                else
                {
                    PermissionString = new Guid("3D183818-B506-4B70-B468-344B07E0A730");
                }

                Guid[] permid = new Guid[1] { PermissionString };
                // The chosen permission is turned into range codes once and kept in ViewState for
                // postbacks.
                this.RangesCode = WebUtils.GetPermissionCode(permid);

                //取得查询Schema
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema filter = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(new Guid(Request["SchemaId"]));
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser sp = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser(filter.Content, false);
                    // An empty stat mode leaves every field blank and ends the load here.
                    string statMode = sp.StatMode.InnerText.Trim();
                    if (statMode == "")
                    {
                        return;
                    }
                    else
                    {
                        // Parts are split on "~" in the order position, evaluator, unit, then an
                        // optional completed flag; e.g. "Clerk,<id>~~Sales,<id>" fills position
                        // and unit and skips the evaluator. At least three parts must be present,
                        // because parts 1 and 2 are read without a length check.
                        string[] strGrp = statMode.Split('~');

                        //绩效职位
                        if (strGrp[0] != "")
                        {
                            // Each part is "name,id": the name goes to the text box and the id to
                            // the hidden field.
                            string[] employeeInfo = strGrp[0].Split(',');
                            this.txtJobName.Text = employeeInfo[0];
                            this.hdjobid.Value = employeeInfo[1];
                        }
                        //评估人
                        if (strGrp[1] != "")
                        {
                            string[] employeeInfo = strGrp[1].Split(',');
                            this.txtActor.Text = employeeInfo[0];
                            this.hdActorId.Value = employeeInfo[1];
                        }
                        //绩效组织单元
                        if (strGrp[2] != "")
                        {
                            string[] unitInfo = strGrp[2].Split(',');
                            this.txtUnitName.Text = unitInfo[0];
                            this.hdunitid.Value = unitInfo[1];
                        }
                        // The flag is lower-cased and trimmed before bool.Parse, so " True" is
                        // read as true; any other text makes bool.Parse throw.
                        if (strGrp.Length == 4 && strGrp[3] != "")
                        {
                            this.ckbComplete.Checked = bool.Parse(strGrp[3].ToLower().Trim());
                        }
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
