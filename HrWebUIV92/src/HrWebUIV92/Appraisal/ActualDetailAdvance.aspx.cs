/*
 * Filter page for the personal or unit actual-detail report. On the first request it checks the
 * license and the feature permission, then refills the filter boxes from a saved '~'-joined
 * string. On confirm it writes the current filter back in the same format and redirects the parent
 * window to the report filter page. The exam type, kept in ViewState, selects the permission
 * feature, decides whether a saved string applies and picks the report type in the redirect. The
 * session key ActualHighLevels carries the string from FilterItem to a later Page_Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class ActualDetailAdvance : KDBasePage
    {
        protected TextBox txtUnitName;
        protected HtmlInputHidden hdUnitId;
        protected TextBox txtActualPeriod;
        protected TextBox txtBusiType;
        protected HtmlInputHidden hdActualPeriod;
        protected HtmlInputHidden hdBusi;
        protected LinkButton lbSure;
        protected Literal ltscript;

        #region deleteSelectTarget
        /// <summary>
        /// Permission range code for the validated feature, kept in ViewState so it survives
        /// postbacks; it reads as empty until Page_Load sets it.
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
        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ActualDetailAdvance));
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                // A failed license check sends the user to the error page and stops all further
                // initialisation, including the permission check.
                try { LoginLib.CheckDog("jx"); }
                catch (Exception exp) {
                        RedirectErrorPage(this,exp);
                        return;
                }
                try
                {
                    // A missing examType makes ToString throw, and the catch falls back to "0".
                    this.ViewState["examType"] = Request["examType"].ToString();
                }
                catch
                {
                    this.ViewState["examType"] = "0";
                }


                Guid[] feature = new Guid[1];
                // Only "0" selects the first feature; any other exam type, not just "1", selects
                // the second.
                if (this.ViewState["examType"].ToString() == "0")
                {
                    feature[0] = new Guid("E789063F-073F-4E0C-9DC2-7EC9C1B7F940"); //个人实绩明细表

                }
                else
                {
                    feature[0] = new Guid("6612619C-60C2-42B3-B3D3-CB325D61D927"); //组织实绩明细表
                }

                base.ValidatePermission(feature[0]);
                // The range code is computed from the same single feature that was just validated.
                RangesCode = WebUtils.GetPermissionCode(feature);

                #region 初始化显示条件
                string modelIDsStr = "";
                // A string left in session by a previous confirm takes precedence over a saved
                // filter schema's HighLevels.
                if (this.Session["ActualHighLevels"] != null && this.Session["ActualHighLevels"].ToString() != "")
                {
                    modelIDsStr = this.Session["ActualHighLevels"].ToString();
                }
                else if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    modelIDsStr = filterSchema.HighLevels; //过滤模板IO的字符串
                }
                if (modelIDsStr != "")
                {
                    // Layout as written by FilterItem: 0 period text, 1 period id, 2 business type
                    // text, 3 business type id, 4 unit name, 5 unit id, 6 exam type. Example:
                    // "P1~id1~B~id2~U~id3~0~busitype".
                    string[] IDStrings = modelIDsStr.Split('~');
                    string examTypeValue = IDStrings[6];
                    // A string saved under the other exam type is ignored, so personal and unit
                    // filters do not fill each other's boxes.
                    if (examTypeValue == this.ViewState["examType"].ToString())
                    {
                        txtActualPeriod.Text = IDStrings[0];
                        hdActualPeriod.Value = IDStrings[1];

                        txtBusiType.Text = IDStrings[2];
                        hdBusi.Value = IDStrings[3];


                        txtUnitName.Text = IDStrings[4];
                        hdUnitId.Value = IDStrings[5];

                    }

                    // When the values came from the session, the entry is consumed and the period
                    // and unit are cleared again. As a result, only the business type carries over
                    // from the previous filter.
                    if (this.Session["ActualHighLevels"] != null && this.Session["ActualHighLevels"].ToString() != "")
                    {
                        this.Session["ActualHighLevels"] = "";
                        txtActualPeriod.Text = "";
                        hdActualPeriod.Value = "";

                        txtUnitName.Text = "";
                        hdUnitId.Value = "";
                    }

                }

                #endregion
            }

        }

        //过滤项目
        private void FilterItem()
        {
            string itemId = "";
            itemId=itemId+ txtActualPeriod.Text + "~" + hdActualPeriod.Value;
            itemId = itemId + "~" + txtBusiType.Text + "~" + hdBusi.Value;
            itemId = itemId + "~" + txtUnitName.Text + "~" + hdUnitId.Value;
            // The exam type sits at index 6 so Page_Load can match it; the trailing "busitype" is
            // an eighth element that Page_Load does not read.
            itemId = itemId + "~" + this.ViewState["examType"] + "~busitype";

            this.Session["ActualHighLevels"] = itemId;

            string script = "";

            if (this.ViewState["examType"].ToString() == "1")
            {
                script = "encodeURI('../Public/ReportFilter.aspx?Type=UnitActualReport&ReLoadMain=True&path=../Appraisal/ActualDetailList.aspx?ExamType=1')";
            }
            else
            {
                script = "encodeURI('../Public/ReportFilter.aspx?Type=PersonalActualReport&ReLoadMain=True&path=../Appraisal/ActualDetailList.aspx?ExamType=0')";
            }
            // The text is written to the page as script that sends the parent frame to the report
            // filter. The report type and return path are chosen by exam type: "1" for unit,
            // anything else for personal.
            this.ltscript.Text = "parent.location.href=" + script;
        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent wires Load and the confirm click before base.OnInit, so both
        /// handlers exist when those events fire.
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);

        }
        #endregion

        /// <summary>
        /// Confirm only saves the filter string and redirects; no report data is queried here.
        /// </summary>
        private void lbSure_Click(object sender, EventArgs e)
        {
            FilterItem();
        }
    }
}
