/*
 * Shows grade control ranges in a grid limited to the user's permitted scope; each range has a
 * controlled unit and a start and end grade. Page_Load sets the banner title on every request. On
 * the first request it also sets the localized column headers and the row attributes the grid must
 * emit, then calls DataBind. The grid raises GetDataSource, whose handler loads the list through
 * GetDatasource and makes ID the key field. GetJobSystemName builds a quoted, localized job-system
 * caption from a value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 职等控制范围设置页面
    /// </summary>
    public class GradeControl : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;
        private void InitialGrid()
        {
            // Column 0 keeps its header; these indexes require the grid to have at least four
            // columns in this order.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("受控组织单元名称", "009019029787");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("起始职等名称", "009019029788");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("截止职等名称", "009019029789");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(GradeControl));
            MyBanner1.text = HRResource.GetResource("职等控制范围设置", "009019029786");
            if (!IsPostBack)
            {
                InitialGrid();
                dgItemList.RegisteRequireGenerateAttribute("Companyid", "Companyid");
                dgItemList.RegisteRequireGenerateAttribute("FirstGradeID", "FirstGradeID"); 
                dgItemList.RegisteRequireGenerateAttribute("lastGradeID", "lastGradeID"); 
                dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <returns></returns> 
        protected DataTable GetDatasource()
        {
            // The fixed GUID chooses whose permission ranges apply; the resulting string array is
            // passed straight to GetGradeControlList to filter the list.
            String[] args = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
            return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.GetGradeControlList(args);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The sender is cast without a check, so this handler must only be attached to a
            // KDGrid.
            KDGrid dg = (KDGrid)sender;

            dg.DataSource = GetDatasource();
            // Rows are keyed by the ID column, which the returned table must contain.
            dg.DataKeyField = "ID";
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion 

        /// <summary>
        /// 获得不同语言描述
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected string GetJobSystemName(object obj)
        {
            string jobName = "";
            // Null or an empty string gives "", so no caption is shown. Otherwise the opening
            // quote is written here, while the closing quote comes from the resource text, so each
            // translation of that resource must supply it.
            if (obj != null && obj.ToString() != string.Empty)
            {
                jobName = "“" + obj.ToString() + HRResource.GetResource("”的职务体系", "009019029790");
            }
            return jobName;
        }
    }
}
