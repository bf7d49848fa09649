/*
 * An ASP.NET page that lists, in a grid, the statistic items of the business type named in the
 * query string. On every load it sets localized grid column headers and copies objType and
 * busiTypeId from the query string into ViewState, falling back to empty strings. On the first
 * request it registers IsForbid for the status attribute and binds the grid. When the grid asks
 * for data through its GetDataSource event, the handler turns the stored busiTypeId into a Guid
 * (Guid.Empty when blank) and loads the items through BusiItem.
 */
using System.Data;
using Kingdee.HR.Base;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// BusiItemDetail 的摘要说明。
    /// </summary>
    public class BusiItemDetail : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        private Guid _id;

        #region 数据加载

        /// <summary>
        /// 初始化表格列显示名称
        /// </summary>
        private void initDgItemList()
        {
            // Headers are set by column position starting at index 1, so reordering or inserting
            // grid columns means updating these indexes.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("统计项目编码", "009036041760");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("统计项目类别 ", "009036041761");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("统计项目名称 ", "009036040823");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("数据类型 ", "009036040824");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("数据长度", "009036040825");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("小数位数", "009036040826");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("统计项目说明", "009036040827");
            dgItemList.Columns[8].HeaderText = HRResource.GetResource("状态", "009036039980");
        }

        /// <summary>
        /// 数据加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BusiItemDetail));
            initDgItemList();
            try
            {
                // If either parameter is missing, ToString on null throws and the catch resets
                // both values to empty, even one that was present.
                ViewState["objType"] = Request.QueryString["objType"].ToString();
                ViewState["busiTypeId"] = Request.QueryString["busiTypeId"].ToString();
            }
            catch
            {
                ViewState["objType"] = "";
                ViewState["busiTypeId"] = "";
            }
            if (!IsPostBack)
            {
                // This only runs on the first request, so the status mapping and the binding are
                // not repeated on postbacks.
                dgItemList.RequireGenerateAttributes.Add("status", "IsForbid");
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 将引擎返回的代码列表转化成中文列表
        /// </summary>
        protected string DataTypeToCn(string dataType)
        {
            return ItemObj.DataTypeToCn(dataType);
        }

        /// <summary>
        /// 状态
        /// </summary>
        protected string IsForbid(string isForbid)
        {
            string result = HRResource.GetResource("启用", "009036039970");
            // Any value other than "1", including null or empty, is shown as enabled.
            if (isForbid == "1")
            {
                result = HRResource.GetResource("禁用", "009036039971");
            }
            return result;
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        protected DataTable GetDatasource()
        {
            if (ViewState["busiTypeId"].ToString() != "")
            {
                // A non-empty value that is not a well-formed Guid makes this constructor throw a
                // FormatException.
                _id = new Guid(ViewState["busiTypeId"].ToString());
            }
            else
            {
                // With no business type, Guid.Empty is passed to the item lookup.
                _id = Guid.Empty;
            }
            return BusiItem.GetAllItemByTypeId(_id);
        }
        #endregion

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            // Rows are keyed by the ID column of the returned table.
            grid.DataKeyField = "ID";
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The handlers are attached in InitializeComponent before base.OnInit raises the Init
            // event.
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
    }
}
