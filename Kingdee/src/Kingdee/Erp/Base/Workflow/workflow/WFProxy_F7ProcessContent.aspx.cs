/*
 * Lists workflow processes in a grid for selection, filtered by the query string: "type" picks the
 * process type and "svcid" gives a comma-separated list of service IDs. GetDataSource uses
 * ProcessInfo.GetProcessByAP_Solutions for the APP type and GetProcessByServices otherwise.
 * Page_Load binds the grid on the first load. The grid's GetDataSource handler reuses a bound
 * source or queries again, then sets the column headers and the FProcessID key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow.workflow
{
    /// <summary>
    /// 选择流程界面
    /// </summary> 
    public class WFProxy_F7ProcessContent : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;

        protected override void OnInit(EventArgs e)
        {
            // The button captions are set after base.OnInit, on every request.
            base.OnInit(e);
            cancel.Text = HRResource.GetResource("取消", "009020033877");
            imgsure.Text = HRResource.GetResource("确定", "009020033598");
        }
        /// <summary>
        /// 绑定流程信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                dgItemList.DataSource = GetDataSource();
                dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 业务流程类型
        /// </summary>
        ProcessType _processType
        {
            get
            {
                if (!string.IsNullOrEmpty(Request["type"]))
                {
                    // Enum.Parse here is case-sensitive and accepts a member name or a numeric
                    // string; an unknown name throws.
                    return (ProcessType)Enum.Parse(typeof(ProcessType), Request["type"]);
                }
                // With no "type" value the page falls back to Custom, which takes the services
                // query.
                return ProcessType.Custom;
            }

        }
        /// <summary>
        /// 获取业务范围
        /// </summary>
        Guid[] _serviceIds
        {
            get
            {
                if (!string.IsNullOrEmpty(Request["svcid"]))
                {
                    string svcids = Request["svcid"];
                    // One trailing comma is dropped, so "a,b," yields two entries rather than a
                    // third empty one; "," alone still yields one empty entry.
                    if(svcids.EndsWith(","))
                    {
                        svcids = svcids.Remove(svcids.Length - 1);
                    }
                    string[] ids = svcids.Split(',');
                    Guid[] _serviceIds = new Guid[ids.Length];
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // An empty entry, as in "a,,b", leaves Guid.Empty in its slot, so the
                        // array keeps the split length; a malformed ID throws FormatException.
                        if (!string.IsNullOrEmpty(ids[i]))
                        {
                            _serviceIds[i] = new Guid(ids[i]);
                        }
                    }
                    return _serviceIds;
                }
                // Without "svcid" the filter is an empty array.
                return new Guid[0];
            }
        }

        /// <summary>
        /// 初始化DategGrid的列头显示
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 keeps its markup header and columns 1 to 5 get localized headers, so the
            // grid must define at least six columns.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("流程编号", "009001058442");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("流程名称", "009001058443");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("创建日期", "009001058444");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("流程备注", "009001058445");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("使用状态", "009001058446");
        }

        /// <summary>
        /// 根据流程类型和业务ID初始化数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            DataTable dt;
            ProcessType _processtype = _processType;
            if (_processtype == ProcessType.APP)
            {
                dt = ProcessInfo.GetProcessByAP_Solutions(_serviceIds);
            }
            else
            {
                dt = ProcessInfo.GetProcessByServices(_serviceIds);
            }
            return dt;
        }
        /// <summary>
        /// 为DataGrid获取数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            // A source that is already assigned, such as the one bound in Page_Load, is reused;
            // otherwise the query runs again.
            if (grid.DataSource == null)
            {
                grid.DataSource = GetDataSource();
            }
            InitialGrid();
            // Row keys come from the FProcessID column, which the tables from both ProcessInfo
            // queries must contain.
            grid.DataKeyField = "FProcessID";
        }
    }
}
