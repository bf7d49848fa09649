/*
 * Prepares a filter page for appraisal level statistics. On the first request it stores a
 * permission range code in ViewState. When the query string carries a saved filter schema id, it
 * also copies that schema's selected solutions and units into the visible text boxes and their
 * hidden id fields. Postbacks skip all of this and keep whatever values the browser sends back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Utility;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HR_APPWeb.Appraisal
{
    public class AppraisalLevelStatistics_Select : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtSolutions;
        protected System.Web.UI.WebControls.TextBox txtUnits;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedSolutionIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedUnitIds;

        /// <summary>
        /// Kept in ViewState so postbacks reuse the code worked out on the first request; it reads
        /// as an empty string until it is set.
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

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalLevelStatistics_Select));
            if (!IsPostBack)
            {
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new System.Guid[] { new System.Guid("3d183818-b506-4b70-b468-344b07e0a730") });

                //把过滤框架里的值带入过滤界面
                if (Request["SchemaId"] != null && Request["SchemaId"].ToString().Length != 0)
                {
                    FilterSchema schema = new FilterSchema(new System.Guid(Request["SchemaId"]));
                    string content = schema.HighLevels;
                    // HighLevels is expected as two '~'-separated parts, solutions first and units
                    // second, each written as display text, ';', then ids. For "S1,S2;a,b~U1;c"
                    // the solution box gets "S1,S2" and its hidden field "a,b", and the unit box
                    // gets "U1" and its hidden field "c".
                    string[] Contents = content.Split('~');
                    hdSelectedSolutionIds.Value = Contents[0].Substring(Contents[0].IndexOf(";") + 1);
                    txtSolutions.Text = Contents[0].Substring(0, Contents[0].IndexOf(";"));
                    hdSelectedUnitIds.Value = Contents[1].Substring(Contents[1].IndexOf(";") + 1);
                    txtUnits.Text = Contents[1].Substring(0, Contents[1].IndexOf(";"));
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
        /// event fires.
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
