/*
 * Shows a grid of the processes whose ids are posted in a hidden comma-separated field. On the
 * first request, and whenever the grid raises its data event without a source, GetDataSource loads
 * rows for those ids. When no ids are given it builds an empty table with the same column names
 * instead. The grid handler then sets localized headers, uses FProcessID as the key field, and
 * turns off paging and footers.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow.workflow
{
    public class WFProxy_F7ProcessSearchResult : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected HiddenField hidSelectedIDs;
        protected KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                dgItemList.DataSource = this.GetDataSource();
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Parsing runs again on every access. A trailing comma is dropped before the split, and
        /// empty parts stay Guid.Empty. For example, "a,,b," gives three entries with Guid.Empty in
        /// the middle. Text that is not a GUID makes the Guid constructor throw.
        /// </summary>
        private Guid[] _processIds
        {
            get
            {
                if (!string.IsNullOrEmpty(this.hidSelectedIDs.Value))
                {
                    string processIDs = this.hidSelectedIDs.Value;
                    if (processIDs.EndsWith(","))
                    {
                        processIDs = processIDs.Remove(processIDs.Length - 1);
                    }
                    string[] processIdStr = processIDs.Split(',');
                    Guid[] processId = new Guid[processIdStr.Length];
                    for (int i = 0; i < processIdStr.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(processIdStr[i]))
                        {
                            processId[i] = new Guid(processIdStr[i]);
                        }
                    }
                    return processId;
                }
                return new Guid[0];
            }
        }

        private void InitialGrid()
        {
            // Only columns 1 to 5 get headers; column 0 is left unchanged.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("流程编号", "009001058442");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("流程名称", "009001058443");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("创建日期", "009001058444");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("流程备注", "009001058445");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("使用状态", "009001058446");
        }

        private DataTable GetDataSource()
        {
            DataTable dt;
            if (this._processIds.Length > 0)
            {
                dt = ProcessInfo.GetProcessByIDs(this._processIds);
            }
            else
            {
                // The empty table carries the same column names, so binding and the FProcessID key
                // field still find their columns when nothing is selected.
                dt = new System.Data.DataTable();
                dt.Columns.Add("FProcessID");
                dt.Columns.Add("FCode");
                dt.Columns.Add("FName");
                dt.Columns.Add("FCreateDate");
                dt.Columns.Add("FDescription");
                dt.Columns.Add("UseStatus");
            }
            return dt;
        }

        protected void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            if (grid.DataSource == null)
            {
                // A data source is built only when the grid has none, so a source bound in
                // Page_Load is kept.
                grid.DataSource = this.GetDataSource();
            }
            this.InitialGrid();
            grid.DataKeyField = "FProcessID";
            grid.AllowPaging = false;
            grid.ShowFooter = false;
            grid.ShowKDGridFooter = false;

        }

        protected override void OnInit(EventArgs e)
        {
            // Button texts are set after base initialization, on every request.
            base.OnInit(e);
            this.cancel.Text = HRResource.GetResource("取消", "009020033877");
            this.imgsure.Text = HRResource.GetResource("确定", "009020033598");
        }
    }
}
