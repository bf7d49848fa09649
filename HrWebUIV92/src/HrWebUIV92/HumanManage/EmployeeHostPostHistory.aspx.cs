/*
 * Shows a grid of history rows for one employee, whose ID arrives in the EmployeeID query string.
 * The first load sets three column headers, parses the ID into view state and binds the grid. The
 * grid's GetDataSource handler fetches rows through EmployeeRecorder.List for that stored ID and
 * keys them by "ID". If the ID is missing or empty, a message is written and the grid is never
 * bound. transDate shows DateTime.MinValue as "-".
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using System;
namespace HrWebUIV92.HumanManage
{
    public class EmployeeHostPostHistory : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// 职员ID
        /// </summary>
        protected Guid EmployeeID
        {
            get
            {
                
                // The ID is stored as a boxed Guid and unboxed here; when nothing is stored,
                // Guid.Empty is returned.
                if (ViewState["EmployeeID"] != null)
                {
                   
                    return (Guid)ViewState["EmployeeID"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set { ViewState["EmployeeID"] = value; }
        }
        
        private void InitialGrid()
        {
            // Column 0 keeps its markup header; the grid must define at least four columns for
            // indexes 1 to 3.
            this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位名称", "009019029003");  // 职位名称
            this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间", "009019031410");  // 开始时间
            this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间", "009019031411");  // 结束时间
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.HumanManage.EmployeeHostPostHistory));
            if (!this.IsPostBack)
            {
                InitialGrid();
                if(Request.QueryString["EmployeeID"]!=null&&Request.QueryString["EmployeeID"]!="")
                {
                  // new Guid throws FormatException on malformed text, and nothing here catches
                  // it.
                  EmployeeID=new Guid(Request.QueryString["EmployeeID"]);
                }
                else
                {
                    // Returning here skips DataBind, so the grid shows nothing for a missing ID.
                    Response.Write(Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数EmployeeID 不能为空!", "009019031614"));
                    return;
                }
                // EmployeeID must already be set, because dgItemList_GetDataSource reads it to
                // load the rows.
                this.dgItemList.DataBind();
                // The data-source handler sets DisplayIndexColumn to false, so setting it after
                // binding is what leaves the index column on.
                dgItemList.DisplayIndexColumn = true;
            }
        }
        protected string transDate(DateTime time)
        {
            // DateTime.MinValue marks an empty date; for example, a MinValue end time shows as
            // "-". Other values use the default ToString format.
            if (time == DateTime.MinValue)
            {
                return "-";
            }
            return time.ToString();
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

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DisplayIndexColumn = false;
            // Uses the ID held in view state, which is Guid.Empty if it was never stored.
            grid.DataSource = EmployeeRecorder.List(this.EmployeeID);          
            // 数据关键字取ID
            grid.DataKeyField = "ID";
        }
    }
}
