/*
 * Shows one statistics item type in detail. The id query value loads the type through ItemType;
 * its code and name fill two labels, and a KDGrid lists its items. Every request localizes the
 * column headers and copies the busiTypeId and objType query values into ViewState, storing an
 * empty string when one is absent. On the first request the confirm and cancel buttons are visible
 * only when pageType is "search". DataBind then raises the grid's GetDataSource event, which loads
 * rows for the same id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Org;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService.WorkFlow;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 统计项目类型明细
    /// </summary>
    public class ItemDetail : KDBasePage
    {
        protected KDErpButton btn_sure_1;
        protected KDErpButton btn_cancel_1;
        protected Label txtName;
        protected CheckBox cbxContinueAdd;
        protected ImageButton imgBtnSure;
        protected Literal ltscript;
        protected Label txtCode;
        protected KDGrid dgItemList;
        protected ItemType _itemType;
        /// <summary>
        /// Stays Guid.Empty when the request has no id.
        /// </summary>
        private Guid _id;
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Appraisal.ItemDetail));
            // Columns 1 to 7 are addressed by position, so the grid markup must keep this order.
            // Column 0 is not relabeled.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("统计项目编码", "009036041760");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("统计项目类别 ", "009036041761");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("统计项目名称 ", "009036040823");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("数据类型 ", "009036040824");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("数据长度", "009036040825");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("小数位数", "009036040826");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("统计项目说明", "009036040827");

            if (Request.QueryString["id"] != null)
            {
                // Runs on every request, so _id is set before the grid asks for data, postbacks
                // included.
                _id = new Guid(Request.QueryString["id"]);
                _itemType = ItemType.GetItemType(_id);
            }
            if (Request["busiTypeId"] != null)
            {
                ViewState["busiTypeId"] = Request["busiTypeId"];
            }
            else
            {
                ViewState["busiTypeId"] = "";
            }
            if (Request["objType"] != null)
            {
                ViewState["objType"] = Request["objType"];
            }
            else
            {
                ViewState["objType"] = "";
            }
            if (!IsPostBack)
            {
                if (Request["pageType"] != "" && Request["pageType"] == "search")
                {
                    btn_sure_1.Visible = true;
                    btn_cancel_1.Visible = true;
                }
                else
                {
                    btn_sure_1.Visible = false;
                    btn_cancel_1.Visible = false;
                }
                // Reads _itemType, which is loaded only when an id is present, so the first
                // request needs an id.
                this.txtCode.Text = _itemType.Code;
                this.txtName.Text = _itemType.Name;
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Passes the data type straight to ItemObj.DataTypeToCn; markup can call it because it is
        /// protected.
        /// </summary>
        protected string DataTypeToCn(string dataType)
        {
            return ItemObj.DataTypeToCn(dataType);
        }

        protected DataTable GetDatasource()
        {
            return ItemType.GetItemList(_id);
        }

        /// <summary>
        /// Runs when the grid asks for rows, for example after the DataBind call in Page_Load.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = GetDatasource();
            // Rows from GetItemList must include an ID column, because it serves as the grid's
            // data key.
            dg.DataKeyField = "ID";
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
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.Load += new EventHandler(this.Page_Load);
            btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009036042209");
        }
        #endregion
    }
}
