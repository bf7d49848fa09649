/*
 * Filter page for a position competency report. On first load it joins the permission codes of one
 * permission id with commas into RangesCode. When a SchemaId is given, it fills the unit and
 * competency fields from the scheme's '~'-separated HighLevels string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace SylaTro.CMPManage
{
    public class PositionCompetencyFilter : Kingdee.HR.Base.KDBasePage
    {
        protected TextBox txtGroupUnit;
        protected TextBox txtCompetency;
        protected HtmlInputHidden hdUnitcodes;
        protected HtmlInputHidden hdCompetenceid;

        #region 权限集
        /// <summary>
        /// 权限集
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string when nothing has been stored; the value lives in ViewState,
            // so it survives postbacks.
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

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(PositionCompetencyFilter));
            if (!this.Page.IsPostBack)
            {
                Guid BaseFramworkID = BaseFramework.ID;
                string[] PermCodes = WebUtils.GetPermissionCode(new Guid("de8faf24-33d6-471d-b442-96369de75e36"));  
                string stPermCodes = string.Empty;

                // Example: codes {A, B} give "A,B", and no codes give an empty string, the same
                // value the getter returns when nothing is set.
                foreach (string PermCode in PermCodes)
                {
                    if (stPermCodes != string.Empty)
                        stPermCodes += ",";
                    stPermCodes += PermCode;
                }

                RangesCode = stPermCodes;
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema tmpScheme = new FilterSchema(new Guid(Request["SchemaId"]));
                    string HighLevels = tmpScheme.HighLevels;
                    // Segments: 0 unit codes, 1 unit text, 2 competency id, 3 competency text. All
                    // four are copied even when empty, so the string needs at least four segments.
                    string[] strList = HighLevels.Split('~');
                    hdUnitcodes.Value = strList[0];
                    txtGroupUnit.Text = strList[1];
                    hdCompetenceid.Value = strList[2];
                    txtCompetency.Text = strList[3];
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
