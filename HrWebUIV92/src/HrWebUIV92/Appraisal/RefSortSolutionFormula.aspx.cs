/*
 * Looks up the user's permission code for one fixed access-control type on the first request and
 * keeps it in view state. Later postbacks and the page markup can then read it without another
 * lookup. The declared text boxes and hidden inputs carry no server logic here; they only hold
 * values for the page.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class RefSortSolutionFormula : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtGatherPeriodName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherPeriodId;
        protected System.Web.UI.WebControls.TextBox txtSortSolution;
        protected System.Web.UI.WebControls.TextBox txtObjectName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSortSolutionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdObjectid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdperformerType;
        /// <summary>
        /// 权限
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
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(RefSortSolutionFormula));
            // The lookup runs only on the first request; postbacks rely on the value already saved
            // in view state.
            if (!IsPostBack)
            {
                
                Guid acType = new Guid("B92A5E84-99D2-4BD1-850A-46BBA2DB1C4E");
                Guid[] aAcType = new Guid[1];
                aAcType[0] = acType;

                this.RangesCode = WebUtils.GetPermissionCode(aAcType);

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
