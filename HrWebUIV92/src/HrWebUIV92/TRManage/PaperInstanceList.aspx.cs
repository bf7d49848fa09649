/*
 * Shows a permission-filtered list of exam paper instances in a KDGrid, with a localized banner
 * and column headers. On first load the page calls CheckDog and sends the user to the error page
 * if it throws. Otherwise it reads the query string and binds the grid. Later binds happen when
 * the query link is clicked. Each DataBind raises GetDataSource, whose handler splits the hidden
 * Condition value into a filter and a sort, then asks ExamPaperInstance for rows within the
 * current user's permission ranges.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;

using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.QualSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowBF;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls.UserControl;
using Kingdee.ERP.HRMS.WebUI;
using CommonPage=Kingdee.HR.Base.KDBasePage;

using User = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User;
using Kingdee.Web.UI;

using Kingdee.ERP.HRMS.SystemFrameworks;


namespace HrWebUIV92.TRManage
{
	/// <summary>
    /// 试卷模版实例管理列表。
	/// </summary>
	public class PaperInstanceList : Kingdee.HR.Base.KDBasePage
	{
		#region 成员定义
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        
		protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;

        /// <summary>
        /// Set from the 'condition' query parameter only on first load. On postbacks it is null, so
        /// the 'init' short-circuit in dgItemList_GetDatasource applies only to the first bind.
        /// </summary>
        protected string con;
		#endregion

		#region 方法
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            // Condition.Value holds 'filter|sort'. An empty value becomes '|', so the split yields
            // two empty parts. The value needs at least one '|', because conArr[1] is read. For
            // 'a|b|c' the filter is 'a' and the sort is 'b'.
            string con = Condition.Value;
            if (con == "")
            {
                con = "|";
            }
            string[] conArr = con.Split('|');
            KDGrid1.DataSource = dgItemList_GetDatasource(conArr[0], conArr[1]);
            KDGrid1.DataKeyField = "ID";
        }
        private void InitialGrid()
        {
            // Only columns 1 to 3 get localized headers; column 0 is left as it is.
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("试卷名称", "009039044687");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("截止日期", "009039044688");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("建立日期", "009039044689");
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			//加载资源文件
            PrepareResources(typeof(PaperInstanceList));
			// 在此处放置用户代码以初始化页面
            MyBanner1.text = HRResource.GetResource("考试汇总管理", "009039044686");
            if (!IsPostBack)
            {
                try
                {
                    #region 加密锁验证

                    SystemManager.LoginLib.CheckDog("px");
                    #endregion
                }
                catch (Exception e2)
                {
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, e2);
                    return;
                }
                InitialGrid();
                con = Request["condition"];
                if (Request["con"] != null && Request["con"] != string.Empty)
                {
                    // Copying the 'con' query value into the hidden field lets later postbacks
                    // keep the same filter and sort.
                    Condition.Value = Request["con"];
                }
                Guid objectTypeId = new Guid("18354776-77fc-4250-bdcd-dde82f5de5fd");

                string[] permissionRanges = WebUtils.GetUserPermissionRanges(objectTypeId);
                KDGrid1.RegisteRequireGenerateAttribute("itemPaperID", "PaperID");
                KDGrid1.DataBind();
                return;
            }

		}

        protected DataTable dgItemList_GetDatasource(string condition, string sort)
        {
            // A 'condition=init' query string makes the first bind show an empty table with no
            // columns.
            if (con == "init")
            {
                return new DataTable();
            }

            Guid objectTypeId = new Guid("18354776-77fc-4250-bdcd-dde82f5de5fd");
            string[] permissionRanges = WebUtils.GetUserPermissionRanges(objectTypeId);
            return ExamPaperInstance.GetPaperInstanceList(permissionRanges, condition, sort);
        }

        protected string GetEndDate(System.DateTime enddate)
        {
            string tpr ="";

            // ToShortDateString formats by the current thread culture.
            tpr = enddate.ToShortDateString();

            return tpr;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            this.KDGrid1.GetDataSource += new EventHandler(KDGrid1_GetDataSource);
            this.lbQuery.Click += new EventHandler(LbQuery_Click);
		}
		#endregion

       

        private void LbQuery_Click(object sender, System.EventArgs e)
        {
            KDGrid1.DataBind();
        }
		#endregion
    }
}
