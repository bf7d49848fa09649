/*
 * Lists the people in the position above an employee's primary position in a grid. The grid pulls
 * its rows through the GetDataSource event, which DataBind in Page_Load raises on the first
 * request. GetDatasource walks from the employee to the primary position and its HigherUp
 * position, then asks ProcessManager for that position's rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage
{
    public class MyPlanUpPositionList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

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
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
        }
        #endregion

        #region grid 区域
        
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(MyPlanUpPositionList));
            if (!IsPostBack)
            {
                IniGrid();
                this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 初始化Grid列标题
        /// </summary>
        private void IniGrid()
        {
           
            // Only columns 1 and 2 get localized headers; the indexes must match the column order
            // declared in the markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("上级职位", "009036040115");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("上级职员", "009036039930");
        }
        
        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {

            string empid = Request["EmpID"];

            Guid id = Guid.Empty;
            // With no EmpID in the request the signed-in user's own employee ID is used; a value
            // that is not a Guid throws FormatException.
            if (empid == null || empid.Length == 0)
            {
                id = new Guid(this.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
            }
            else
            {
                id = new Guid(empid);
            }
            Employee emp = Employee.GetEmployee(id);
            Position po = Position.GetPosition(emp.PrimaryPosition.ID);
            // The position one level up, not the employee's own position, selects the rows
            // returned.
            Position uppo = po.HigherUp;

            return new ProcessManager().FindUpPoition(uppo.ID);
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid) sender;
            grid.DataSource = GetDatasource();
            // Em_ID must be a column of the returned table, since the grid keys its rows by it.
            grid.DataKeyField = "Em_ID";
        }

        #endregion
}
}
