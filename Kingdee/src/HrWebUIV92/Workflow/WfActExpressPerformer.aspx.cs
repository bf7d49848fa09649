/*
 * Sets up a dialog that holds a list of express performers in a client-side spread grid. Page_Load
 * prepares resources on every request. On the first request it also wires the add and delete icons
 * to client script functions and localises their tooltips. On every request, postbacks included,
 * the grid is configured and bound to an empty four-column string table, with the work wrapped in
 * start and end log calls. The server binds no rows, so the grid starts empty each time.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
using System.Data.SqlClient;

using Kingdee.Erp.Base.Workflow.ServiceAPI;
using WorkflowAPI;
using Kingdee.Workflow.ServiceDAO;
using Kingdee.Workflow.DAO;
using Kingdee.Erp.Base.Workflow.Client.Lib;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.UIUtils;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Workflow
{
    public partial class WfActExpressPerformer : KDBasePage
    {
        /// <summary>
        /// Caption set from a localised resource in InitializeComponent, which runs during OnInit
        /// before Load.
        /// </summary>
        protected KDErpButton imgOk;
        protected KDErpButton imgCancel;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconAddExpressPerformer;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconDeleteExpressPerformer;
        /// <summary>
        /// Reads the PerformerType value from the request and returns it trimmed and lower-cased,
        /// for example " Role " becomes "role". A missing or empty value gives an empty string, and
        /// so does a value of only spaces.
        /// </summary>
        protected string PerformerType
        {
            get
            {
                if (Request["PerformerType"] != null && Request["PerformerType"].Length > 0)
                {
                    return Request["PerformerType"].Trim().ToLower();
                }
                else
                {
                    return "";
                }
            }
        }
        
        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfActExpressPerformer), true);
            if (!Page.IsPostBack)
            {
                Init_Page();
            }
            
            // LogStart returns an id that LogEnd takes back, so the two calls bracket the grid
            // setup.
            int nTimeID = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
            // Runs on postbacks too, so the grid settings and the empty data source are applied
            // again on each request.
            Init_Spread();
            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(nTimeID, 0);       
        }
        /// <summary>
        /// 初始化页面信息
        /// </summary>
        private void Init_Page()
        {
            
            KdiconAddExpressPerformer.ClientEvent = "AddExpressPerformerRow()";
            KdiconDeleteExpressPerformer.ClientEvent = "RemoveExpressPerformerRow()";
            KdiconAddExpressPerformer.ToolTip = Kingdee.ERP.HRMS.Common.HRResource.GetResource("增加","009001024717");
            KdiconDeleteExpressPerformer.ToolTip = Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除","009001024718");
            
        }
        private void Init_Spread()
        {

            // Properties
            KDSpread1.ExtentX = 8;
            KDSpread1.ExtentY = 44;

            //表格的宽和高,根据页面的大小设置，也可指定像素
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            //是否有序列号，就像表格左边的1、2、3幅度那样，如果有，设为true
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;//设置列头可见
            KDSpread1.AllowRowMove = false;//禁止拖动式换行
            KDSpread1.CtrlID = "KDSpread1";			//自定义控件名字，在js文件中调用
            // HeaderText, FieldText, CellTypes and ColsWidth are pipe-separated lists that line up
            // by position, so all four need the same number of entries in the same order. Here the
            // id column gets width 0.
            KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名|组织单元|职位|id","009001024719");
            KDSpread1.FieldText = "EmpName|UnitName|PositionName|id";
            KDSpread1.CellTypes = "EmpName|UnitName|PositionName|id";//单元格类型
            KDSpread1.ColsWidth = "12|30|22|0";
            this.KDSpread1.DataSource = GetDataSource();

        }

        private DataTable GetDataSource()
        {
            // These names must match FieldText, because the table's columns are what the grid
            // fields bind to.
            string colString = "EmpName|UnitName|PositionName|id";
            return CreatePerformerDataTable(colString);
        }

        /// <summary>
        /// Splits the pipe-separated list and adds one string column per name, and the table has no
        /// rows. Because DataColumnCollection rejects duplicate names, a name listed twice makes
        /// Columns.Add throw.
        /// </summary>
        private DataTable CreatePerformerDataTable(string colString)
        {
            DataTable dtable = new DataTable("ExpressPerformerDt");
            string tempstr = colString;
            DataColumn col;
            string[] cols = tempstr.Split('|');
            foreach (string columnName in cols)
            {
                col = new DataColumn();
                col.DataType = Type.GetType("System.String");
                col.ColumnName = columnName;
                dtable.Columns.Add(col);

            }
            return dtable;
        }
        #endregion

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
            imgOk.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009001024329");
            imgCancel.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009001024330");
        }
    }
}
