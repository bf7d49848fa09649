/*
 * Restores the advanced filter settings for the competency statistics report. On first load it
 * computes a permission code from one fixed permission id and keeps it in ViewState through
 * RangesCode. If the query string carries a SchemaId, it loads that saved FilterSchema and splits
 * its HighLevels string. The '~' separates a unit part from a competency part. Each non-empty part
 * is "name;value": the name fills a visible textbox and the value fills the matching hidden field.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CMPSystem;
using Kingdee.ERP.HRMS.BusinessFacade.GlobalSystem;
using Kingdee.ERP.HRMS.BusinessFacade.InterfaceVerify;
using Kingdee.ERP.HRMS.BusinessFacade.OrganizationUnit;
using Kingdee.ERP.HRMS.BusinessFacade.Personnel;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.CMPManage
{
    /// <summary>
    /// 胜任力统计报表高级过滤条件设置
    /// </summary>
    public class CompetencyStatisticReportAdvance : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtCompetencyName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompetencyId;

        /// <summary>
        /// Backed by ViewState so the code survives postbacks; it reads as an empty string until
        /// something assigns it.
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
            set { ViewState["RangesCode"] = value; }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(CompetencyStatisticReportAdvance));

            if (!IsPostBack)
            {
                Guid[] permitIds = new Guid[] { new Guid("F24FD5DB-E5E2-43B3-B263-CFA5F802918A") };
                // Computed only on the first request; postbacks read the stored value from
                // ViewState instead.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(permitIds);
                // A missing or empty SchemaId leaves the fields blank; any other value must parse
                // as a Guid or the constructor throws.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));  //获取过滤条件的方案
                    string strHighLevels = schema.HighLevels;
                    // HighLevels must contain a '~' so that index 1 exists. For example "A;x~B;y"
                    // gives the parts "A;x" and "B;y", and "~" gives two empty parts, so neither
                    // side is restored.
                    string[] highLevelParts = strHighLevels.Split('~');
                    if (highLevelParts[0] != "")
                    {
                        // Text before the ';' is shown to the user, and text after it goes into
                        // the hidden field. A non-empty part therefore needs a ';' or index 1 is
                        // out of range.
                        string[] stUnitInfoArray = highLevelParts[0].Split(';');
                        this.txtUnitName.Text = stUnitInfoArray[0];
                        this.hdUnitIds.Value = stUnitInfoArray[1];
                    }
                    if (highLevelParts[1] != "")
                    {
                        string[] stCompetencyInfoArray = highLevelParts[1].Split(';');
                        this.txtCompetencyName.Text = stCompetencyInfoArray[0];
                        this.hdCompetencyId.Value = stCompetencyInfoArray[1];
                    }
                }


            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so Page_Load is attached to Load before the base page
            // finishes initialising.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
