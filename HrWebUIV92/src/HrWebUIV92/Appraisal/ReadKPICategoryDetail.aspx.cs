/*
 * Shows a read-only grid of KPI rows for the indicator whose id arrives in the selectId request
 * value, with extra columns added at run time for user-defined KPI fields. On every request
 * Page_Load sets the banner, appends those dynamic columns and reads selectId. Only on the first
 * request does it set the fixed headers and bind the grid. Binding raises the grid's GetDataSource
 * event, which fetches rows through GetDatasource, and ItemDataBound then marks first-level rows
 * with a dot image and a tinted background.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 查看绩效指标明细
    /// </summary>
    public class ReadKPICategoryDetail : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// 指标的ID
        /// </summary>
        private string selectId;
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            MyBanner1.text = HRResource.GetResource("绩效指标", "009036043862");
            // InitUserField runs on postbacks as well as the first request, so the user-field
            // columns are appended each time the page is built, after the fixed columns.
            InitUserField();
            // selectId is read on every request; GetDatasource binds an empty table when it is
            // missing or empty.
            selectId = Request["selectId"];
            if (!IsPostBack)
            {
                // InitGrid runs before DataBind so the headers and attribute pairs are in place
                // when rows are bound.
                InitGrid();
                dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 初始化表结构
        /// </summary>
        private void InitGrid()
        {
            // Indexes 1 to 6 are the fixed columns. InitUserField only appends user-field columns
            // after them, so these positions stay the same whether or not user fields exist.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标类型", "009036042253");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("指标内容", "009036042254");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("评价标准", "009036041671");
            dgItemList.Columns[6].Visible = false;//绩效指标项得点设置

            // These pairs map the names newcode, parentID and level to the code, fparentid and
            // flevel columns of the rows that GetDatasource returns.
            dgItemList.RegisteRequireGenerateAttribute("newcode", "code");
            dgItemList.RegisteRequireGenerateAttribute("parentID", "fparentid");
            dgItemList.RegisteRequireGenerateAttribute("level", "flevel");
        }

        /// <summary>
        /// 初始化动态列(用户自定义字段)
        /// </summary>
        private void InitUserField()
        {

            dgItemList.Columns[6].Visible = false;//绩效指标项得点设置

            // One table drives both the IsUserField flag and the dynamic columns; each row must
            // supply Name, sys_field_name_ and DataLength.
            System.Data.DataTable dt = KPI.GetKPIUserFieldDataTable();
            // The flag is reset to false on every call and becomes true only when at least one
            // user field exists.
            this.ViewState["IsUserField"] = false;
            if (dt.Rows.Count > 0)
            {
                this.ViewState["IsUserField"] = true;
            }

            BoundColumn newColumn;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                newColumn = new BoundColumn();
                newColumn.HeaderText = dt.Rows[i]["Name"].ToString();
                newColumn.DataField = dt.Rows[i]["sys_field_name_"].ToString();
                // The header width is twice the field's DataLength in pixels, e.g. a DataLength of
                // 50 gives a 100-pixel column; text that is not an integer makes int.Parse throw.
                newColumn.HeaderStyle.Width = Unit.Pixel ( int.Parse(dt.Rows[i]["DataLength"].ToString()) * 2);
                this.dgItemList.Columns.Add(newColumn);
            }
            dt.Dispose();

        }

        /// <summary>
        /// 数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDatasource()
        {
            // Without a selected indicator the grid binds to an empty table with no rows instead
            // of querying.
            if (string.IsNullOrEmpty(selectId))
            {
                return new DataTable();
            }
            else
            {
                return ObjectiveProcInsts.GetKPIUserField(selectId);
            }
        }
   
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid gridSender=(KDGrid)sender;
            gridSender.DataSource = GetDatasource();//DataTable
            // Rows are keyed by their ID column.
            gridSender.DataKeyField = "ID";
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
            this.dgItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 等级颜色设置
        /// <summary>
        /// grid表行绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Items that lack either control, for which FindControl returns null, are left
            // unchanged.
            System.Web.UI.WebControls.Image oimg = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
            HyperLink oImageButton = (HyperLink)e.Item.FindControl("hplLevel");
            if (oimg != null && oImageButton != null)
            {
                //节点为第一级
                if (oImageButton.Text == "1")
                {
                    oimg.ImageUrl = "../images/dot.gif";
                    e.Item.BackColor = System.Drawing.Color.FromName("#DBFBFF");
                }
                else
                {
                    oimg.Visible = false;
                }

            }
        }
        #endregion
    }
}
