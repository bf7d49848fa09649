/*
 * Lists the training activities attended by the employee named in the EmployeeID query value.
 * Page_Load parses that value on every request and stores it in view state, and it throws when the
 * value is missing. On the first load it sets the column headers and binds the grid. The grid gets
 * its rows from the dgItemList_GetDataSource handler, which runs the query in GetDataSource.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseDataSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

namespace HrWebUIV92.HumanManage
{
    public class EmployeeTrainingChangingHistory : Kingdee.HR.Base.KDBasePage
    {
        #region 声明
        protected KDGrid dgItemList;

        #region 属性

        /// <summary>
        /// 职员ID
        /// </summary>
        protected System.Guid EmployeeID
        {
            get
            {
                // Unboxing throws when the key was never set. Page_Load sets it on every request
                // before the grid asks for data.
                return (System.Guid)this.ViewState["EmployeeID"];
            }
            set
            {
                this.ViewState["EmployeeID"] = value;
            }
        }

        #endregion
        #endregion

        #region 方法
        #region 初始化
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitialGrid()
        {
            // Only headers 1 to 4 are localized here. Column 0 keeps the header it was declared
            // with.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("培训项目","009019031689");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("实施时间","009019031690");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("费用","009019031691");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("实施部门","009019031692");
        }

        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.HumanManage.EmployeeTrainingChangingHistory));

            // A missing or empty EmployeeID ends the request with ArgumentNullException, on
            // postbacks too.
            if (Request.QueryString["EmployeeID"] != null && Request.QueryString["EmployeeID"] != string.Empty)
            {
                this.EmployeeID = new Guid(Request.QueryString["EmployeeID"]);
            }
            else
            {
                throw new ArgumentNullException(HRResource.GetResource(@"EmployeeID 参数不应该为空!","009019031693"));
            }

            if (!IsPostBack)
            {
                InitialGrid();
                this.dgItemList.DataBind();
            }
        }

        #region 获取数据集
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <returns>数据表</returns>
        protected DataTable GetDataSource()
        {
            // Starts from attendee rows (A) and right-joins them with the plan activity (B), the
            // activity base for the subject (C), and the organizing unit for its name (D). It
            // keeps only the rows whose A.EmpID equals the parsed GUID, in the Guid.ToString
            // hyphenated form.
            string sql = "SELECT A.EmpID, C.Subject,B.HasContract, B.StartTime,B.OrganizingDept,D.Name,A.Cost FROM TR_ActivityBase C RIGHT OUTER JOIN TR_TrainingPlanActivity B ON C.ID = B.ActivityBaseID RIGHT OUTER JOIN TR_Attendee A ON B.ID = A.TrainingPlanActivityID RIGHT OUTER JOIN Org_unit D ON  d.ID = B.OrganizingDept Where A.EmpID='" + EmployeeID.ToString() + "'";
            return DefaultRecoder.LoadData(sql);
        }
        #endregion
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDataSource();
            // Every row is filtered on the same EmpID, so all rows share one key value.
            grid.DataKeyField = "EmpID";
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
        #region InitializeComponent
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #endregion
    }
}
