/*
 * Shows the roles of one role scheme: on the first request it puts the schemeName query value into
 * the text box and reads that scheme's roles, ordered by FNumber, into dtRoles. The button
 * captions are localized on every request, postbacks included.
 */
using System;
using System.Data;
using System.Linq;
using Kingdee.Web;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HR_APPWeb.Appraisal
{
    public class ObjectiveRoleModify : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected int rowCount;
        protected System.Web.UI.WebControls.TextBox txtSchemeName;
        /// <summary>
        /// Holds ID, name, weight and FEmID of each role; it is filled only on the first request,
        /// so it stays null during postbacks.
        /// </summary>
        protected DataTable dtRoles;

        #region Page_Load

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveRoleModify));
            this.btnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
            if (!this.IsPostBack)
            {
                this.txtSchemeName.Text = Request["schemeName"];
                GetRoleList();

            }
        }
        #endregion

        #region GetRoleList
        private void GetRoleList()
        {
            string _sql = "select FID,FName,FWeight,FEmID from APD_Objective_Role where FRoleSchemaID = ? order by FNumber";
            // The schemeID query value must be a GUID string; new Guid throws when it is missing
            // or malformed, so the page fails before any query runs.
            DbUtils.RunSelectCommand(_sql, out dtRoles, DbUtils.MakeGuidInParam("", new Guid(Request["schemeID"])));
        }
        #endregion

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
