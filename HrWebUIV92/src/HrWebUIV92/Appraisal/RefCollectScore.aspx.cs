/*
 * Keeps a permission ID and the range code derived from it in view state for this page. On the
 * first request Page_Load stores a fixed permission GUID, passes it to WebUtils.GetPermissionCode
 * and saves the returned code in RangesCode. Later postbacks reuse both values without recomputing
 * them. Both properties read and write view state directly and return a fallback when nothing has
 * been stored yet.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// RefCollectScore 的摘要说明。
    /// </summary>
    public class RefCollectScore : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtCollectSolution;
        protected System.Web.UI.WebControls.TextBox txtObjectName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCollectSolutionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdObjectid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdperformerType;
        /// <summary>
        /// Holds the code returned by GetPermissionCode. It returns an empty string before
        /// Page_Load has set it, or after null was assigned, so readers never get null.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                    return string.Empty;

                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// Holds a Guid, not a string. It is written to view state as a Guid and read back by
        /// parsing its string form; Guid.Empty is returned when nothing is stored.
        /// </summary>
        protected Guid PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] != null)
                    return new Guid(ViewState["PermissionString"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RefCollectScore));  // :HR:
            // Runs only on the first request; postbacks keep the values already saved in view
            // state.
            if (!IsPostBack)
            {
                this.PermissionString = new Guid("b92a5e84-99d2-4bd1-850a-46bba2db1c4e");
                // GetPermissionCode takes an array of IDs, so the single permission ID is wrapped
                // in a one-element array.
                Guid[] param = new Guid[1];
                param[0] = this.PermissionString;
                RangesCode = WebUtils.GetPermissionCode(param);
            }
        }

        #region Web 窗体设计器生成的代码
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
