/*
 * Shows every appraisal gathering period in a read-only grid. On the first request Page_Load sets
 * up the page, calls LoginLib.CheckDog with "jx", checks the page permission, localizes the column
 * headers and binds the grid. The grid gets its rows from dgItemList_GetDataSource, which loads
 * them through GatherPeriods.GetAllPeriods. GetTimeSpanName takes one bound row (a DataRowView)
 * and returns its frequency name for the current culture.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Query;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Training;
using Kingdee.ERP.HRMS.BusinessFacade.Security;
using Kingdee.ERP.HRMS.BusinessFacade.Recruitment;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// GatherPeriodsList 的摘要说明。
    /// </summary>
    public class GatherPeriodsList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
         }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared and the banner is set on every request, postbacks included,
            // so the title stays localized.
            PrepareResources(typeof(GatherPeriodsList));
            MyBanner1.text = HRResource.GetResource("设置考核周期", "009036042172");
            if (!IsPostBack)
            {
                try
                {
                    // Any exception from CheckDog sends the user to the error page and skips the
                    // permission check and the grid setup.
                    LoginLib.CheckDog("jx");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }

                ValidatePermission(new Guid("36e421f7-f466-44c6-b8d1-164bf057ace6"));
                // Headers are set before DataBind so the first render already shows localized
                // titles; on postbacks the grid is not rebound here.
                InitialGrid();
                dgItemList.DataBind();
            }
        }

        private void InitialGrid()
        {
            // Column 0 keeps the header from the markup; indices 1 to 5 must match the column
            // order declared in the page.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("编码", "009036042173");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("周期名称", "009036042123");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("起止日期", "009036042174");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("频度类别", "009036042175");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("备注说明", "009036042176");
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            dgItemList.DataSource = dgItemList_DataSource();
            // Rows are keyed by FID, so the table from GetAllPeriods must contain that column.
            dgItemList.DataKeyField = "FID";
        }

        private DataTable dgItemList_DataSource()
        {
            GatherPeriods objGatherPriods = new GatherPeriods();
            return objGatherPriods.GetAllPeriods();
        }

        protected string GetTimeSpanName(object item)
        {
            DataRowView rowv = (DataRowView)item;
            // CultureName is lower-cased and compared whole: "zh-CHT" or "ZH-cht" pick the _CHT
            // column and "en" picks _EN, while "en-US" or any other value falls to the default
            // column.
            if (this.CultureName.ToLower() == "zh-cht")
            {
                return rowv.Row["GatherPeriodTimeSpanName_CHT"].ToString();
            }
            else if (this.CultureName.ToLower() == "en")
            {
                return rowv.Row["GatherPeriodTimeSpanName_EN"].ToString();
            }
            else
            {
                return rowv.Row["GatherPeriodTimeSpanName"].ToString();
            }
        }

    }
}
