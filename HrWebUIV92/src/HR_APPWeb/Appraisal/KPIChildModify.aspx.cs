/*
 * Shows one performance indicator and lets the user edit, in bulk, the indicators linked beneath
 * it. The parent ID comes from the query string on the first request and is kept in view state.
 * The grid shows the parent indicator and the spreadsheet control lists its children. The custom
 * indicator fields are read on every request. They add one extra column per field to both the grid
 * and the spreadsheet.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 可批量修改链接结点的指标
    /// </summary>
    #region 可批量修改链接结点的指标
    public class KPIChildModify : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        #region property

        /// <summary>
        /// Kept in view state so postbacks still know which parent is being edited; it is
        /// Guid.Empty when no parentID was supplied, and both data queries then run with that empty
        /// ID.
        /// </summary>
        public Guid ParentID
        {
            get
            {
                if (ViewState["ParentID"] != null)
                {
                    return new Guid(this.ViewState["ParentID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set { ViewState["ParentID"] = value; }
        }

        #endregion

        #region 系统函数

        /// <summary>
        /// Custom field definitions, one row per field with Name, sys_field_name_ and DataLength
        /// columns; reloaded in every Page_Load because the column-building helpers read it.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// Page load
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(KPIChildModify));
            //添加自定义字段
            dt = KPI.GetKPIUserFieldDataTable();
            // Runs on every request, not only the first, so the dynamically added columns are
            // there again on postbacks.
            InitUserField();

            if (!this.IsPostBack)
            {
                
                // Field names joined with "~", e.g. fields F1 and F2 give "F1~F2", or an empty
                // string when there are no custom fields.
                ViewState["userField"] = this.GetUserFieldNameToString();
                if (Request["parentID"] != null)
                {
                    this.ParentID = new Guid(Request["parentID"]);
                }

                // Header texts must be set before DataBind, which raises GetDataSource and fills
                // the grid with the parent row.
                this.InitGrid();
                dgItemList.ShowKDGridFooter = false;

                dgItemList.DataBind();
                this.KDSpreadBind();
            }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            btnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion
        #endregion

        #region InitGrid

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitGrid()
        {
            // Columns 1 to 4 are the fixed columns from the markup; the custom columns are
            // appended after them by InitUserField.
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("指标编号", "009036042302");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("指标类型", "009036042303");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("指标内容", "009036042304");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价标准", "009036042305");

        }
        /// <summary>
        /// 初始化自定义字段
        /// </summary>
        private void InitUserField()
        {
            // Widens the grid to 1000 pixels once there is at least one custom field, to make room
            // for the extra columns.
            if (dt.Rows.Count > 0)
            {
                dgItemList.Width = 1000;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BoundColumn column = new BoundColumn();
                column.HeaderText = dt.Rows[i]["Name"].ToString();
                column.DataField = dt.Rows[i]["sys_field_name_"].ToString();
                // Header width is twice the field's DataLength in pixels, e.g. DataLength 50 gives
                // 100 pixels; a non-numeric DataLength makes Convert.ToInt32 throw.
                column.HeaderStyle.Width = Unit.Pixel(Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) * 2);
                dgItemList.Columns.Add(column);
            }
        }

        #endregion

        #region KDSpread

        /// <summary>
        /// 绑定KDSpread
        /// </summary>
        private void KDSpreadBind()
        {
            KDSpread1.RowHeight = 30;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.CtrlID = "KDSpread1";

            // HeaderText, FieldText, CellTypes and ColsWidth are parallel "|"-separated lists,
            // matched position by position; ID and CategoryID get width 0.
            KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("ID|指标编号(*)|CategoryID|指标类型|指标内容(*)|评价标准","009036042307");
            KDSpread1.FieldText = "ID|Code|CategoryID|Name|Content|Standard";
            KDSpread1.CellTypes = "ID|Code|CategoryID|Name|Content|Standard";
            KDSpread1.ColsWidth = "0|10|0|20|22|22";
            // Must run after the base lists are set, since it appends to them, and before
            // DataSource is assigned.
            InitKDSpreadUserField();
            KDSpread1.DataSource = GetChildKpiList();
        }

        /// <summary>
        /// 自定义字段的列标签
        /// </summary>
        /// <returns></returns>
        private string GetUserFieldNameToString()
        {
            string userFieldString = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i != 0)
                {
                    userFieldString += "~";
                }
                userFieldString += dt.Rows[i]["sys_field_name_"].ToString();
            }
            return userFieldString;
        }
        /// <summary>
        /// 初始化KDSPREAD的自定义字段
        /// </summary>
        private void InitKDSpreadUserField()
        {
            int width=20;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each custom field adds one entry to all four lists at width 20, e.g. field F1
                // turns ColsWidth into "0|10|0|20|22|22|20".
                KDSpread1.HeaderText = KDSpread1.HeaderText + "|" + dt.Rows[i]["Name"].ToString();
                KDSpread1.FieldText = KDSpread1.FieldText + "|" + dt.Rows[i]["sys_field_name_"].ToString();
                KDSpread1.CellTypes = KDSpread1.CellTypes + "|" + dt.Rows[i]["sys_field_name_"].ToString();
                KDSpread1.ColsWidth = KDSpread1.ColsWidth + "|" + width;
            }
        }
        /// <summary>
        /// 获取子类型绩效指标数据集
        /// </summary>
        /// <returns></returns>
        private DataTable GetChildKpiList()
        {
            return KPI.GetChildKpiListByID(this.ParentID);
        }
        #endregion

        #region DataGrid事件

        //当绑定数据时
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Raised by the grid when it binds; the grid shows only the parent indicator, keyed by
            // its ID column.
            dgItemList.DataSource = this.GetParentKpi();
            dgItemList.DataKeyField = "ID";
        }

        /// <summary>
        /// 获取父节点的值
        /// </summary>
        /// <returns></returns>
        private DataTable GetParentKpi()
        {
            return KPI.GetKPIByID(this.ParentID);
        }
        #endregion
    }
    #endregion
}
