/*
 * Lets the user pick KPIs from a category and add them to an appraisal group's period KPI
 * category. Page_Load reads categoryId and groupId from the query string on every request, because
 * the ids are kept only in plain fields that do not survive between requests. It then resolves the
 * period KPI category id from those two ids. The grid gets its rows through the GetDataSource
 * event. On save, lknSave_Click inserts one period KPI for each chosen id not yet in the group,
 * using the ids Page_Load resolved earlier in the same request.
 */
using System;
using System.EnterpriseServices;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    public class PeriodKPICategoryDetail : KDBasePage
    {
        #region Control Declaration
        protected KDGrid dgItemList;
        protected LinkButton lknSave;
        protected CheckBox cbxContinueAdd;
        protected KDErpButton imgBtnSure;        
        protected KDErpButton imgBtnCancel;
        protected TextBox txtComment;
        protected TextBox txtCode;
        protected TextBox txtWeight;
        protected TextBox txtName;
        protected HtmlInputHidden hdKPIIds;
        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion Control Declaration

        #region Page Control
        private KPICategory _kpiCategory;
        private System.Guid _categoryId;
        private System.Guid _groupId;
        private System.Guid _periodKPICategoryId;
        #endregion Page Control

        /// <summary>
        /// Load runs before postback events, so lknSave_Click always sees the ids computed in this
        /// same request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PeriodKPICategoryDetail));
            if (Request.QueryString["categoryId"] != "" && Request.QueryString["groupId"] != "")
            {
                _categoryId = new System.Guid(Request.QueryString["categoryId"]);
                _groupId = new System.Guid(Request.QueryString["groupId"]);
                _periodKPICategoryId = PeriodKPICategory.GetId(_groupId, _categoryId);
                // An empty id means this group and category are not linked. The alert closes the
                // window, but the rest of the load still runs.
                if (_periodKPICategoryId == System.Guid.Empty)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 未传入合适的参数! ", "009036043063") + "');window.close();";
                }

                _kpiCategory = KPICategory.GetKPICategory(_categoryId);
            }

            if (!IsPostBack)
            {
                // Column 0 keeps its markup header. Only columns 1 to 3 get localized text, and
                // this is set once, on the first request.
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("指标编号", "009036041999");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标内容", "009036042254");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("评价标准", "009036042996");

                // A category with child categories shows no KPI grid, although DataBind is still
                // called on the hidden grid.
                if (KPICategory.IsExistChildCategory(_categoryId))
                    dgItemList.Visible = false;

                dgItemList.DataBind();
            }
        }

        protected System.Data.DataTable GetDatasource()
        {
            return KPICategory.GetKPIList(_categoryId);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // KDGrid raises this event when it needs rows. DataKeyField ID makes each row's key
            // its KPI id.
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            grid.DataKeyField = "ID";
        }

        private void lknSave_Click(object sender, System.EventArgs e)
        {
            // The hidden field holds comma-separated KPI ids. The loop stops before the last
            // piece, so the list is expected to end with a comma: 'a,b,' splits into 'a', 'b' and
            // an empty entry, and only 'a' and 'b' are processed.
            string value = hdKPIIds.Value;
            string id = value;
            string[] ids = id.Split(',');
            try
            {
                for (int i = 0; i < ids.Length-1; i++)
                {
                    // Ids already present in the group are skipped without any message.
                    if (!PeriodKPI.IsExistGuideline(_groupId, new Guid(ids[i])))
                    {
                        PeriodKPI pkpi = new PeriodKPI();
                        pkpi.PeriodKPICategoryId = _periodKPICategoryId;
                        pkpi.Flag = 0;
                        pkpi.TargetId = new Guid(ids[i]);
                        pkpi.Insert(0);
                    }
                }
                // Votes to commit the COM+ transaction context only after every insert in the loop
                // has gone through.
                ContextUtil.SetComplete();
            }
            catch (Exception exc)
            {
                // Any failure votes to abort, including an id that is not a valid Guid. The user
                // is then sent to the shared error page with the localized title and the exception
                // message, both URL-encoded and joined by '~'.
                ContextUtil.SetAbort();
                string encodedTitle = Server.UrlEncode(HRResource.GetResource("引入绩效指标失败！", "009036043064"));
                string encodedError = Server.UrlEncode(exc.Message);
                string targetURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + encodedTitle + "~" + encodedError;
                // The redirect and the return keep the success alert below from being set on
                // failure.
                Response.Redirect(targetURL);
                return;
            }
            ltscript.Text = "alert('" + HRResource.GetResource(" 引入绩效指标成功！ ", "009036043065") + "');";
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            // Handlers are wired before base.OnInit so the Load handler is attached before the
            // Load event fires.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定","009036039732");
            imgBtnCancel.Text=HRResource.GetResource("取消","009036039579");
        }

        #endregion
    }
}
