/*
 * Lists every training record of one employee in a KDGrid. The employee comes from the EmployeeID
 * query value, or from the logged-in employee when that value is absent; if no employee results,
 * the page redirects to an error page. The grid pulls its rows through the GetDataSource event,
 * which reads m_emid, so Page_Load must set m_emid before the grid binds. Column headers are
 * localized and bound only on the first load.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.TRManage
{
	public class EmpTrainingLogList : Kingdee.HR.Base.KDBasePage
    {
        protected KDGrid dgItemList;
        /// <summary>
        /// Not persisted between requests: Page_Load recomputes it on every request, before the
        /// grid asks for data.
        /// </summary>
        protected Guid m_emid;
        public EmpTrainingLogList() {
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
		#endregion

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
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

        private void InitialGrid()
        {
            // Column 0 is left as the markup defines it. Columns 1 to 6 are relabelled by
            // position, so their order in the markup must match these captions.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("培训课程","009039044423");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("签订培训合同","009039044424");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("培训证书","009039044425");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("培训开始日期","009039044426");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("培训结束日期","009039044427");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("费用","009039044397");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpTrainingLogList));

            Employee emp = null;
            if (Request["EmployeeID"] == null)
            {
                // The current employee may be null, for example for a user not linked to an
                // employee. m_emid then stays Guid.Empty and the redirect below fires.
                emp = WebUtils.CurrentEmployee;
                if (emp != null)
                {
                    m_emid = emp.ID;
                }
            }
            else
            {
                // new Guid throws FormatException on a malformed EmployeeID; nothing here catches
                // it.
                m_emid = new Guid(Request["EmployeeID"]);
                // A constructed Employee is never null, so the check below can only fire on the
                // current-employee path.
                emp = new Employee(m_emid);
            }
            if (emp == null)
            {
                string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                url += Server.UrlEncode(HRResource.GetResource("此员工ID有误，操作无效！","009039044428"));
                Response.Redirect(url);
            }

            if (!IsPostBack)
            {
                InitialGrid();
                this.dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            // Called on each grid data request, using the m_emid set earlier in this request.
            return EmpTrainNote.GetEmployeeAllTrainNote(m_emid);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid tmpgrid = (KDGrid)sender;
            tmpgrid.DataSource = GetDatasource();
            // Declares the returned table's "ID" column as the grid row key.
            tmpgrid.DataKeyField = "ID";
        }
	}
}
