/*
 * Dialog listing the essentiality levels of one group in an editable grid. The group id is read
 * from the groupId query value on every request, because the grid fetches its rows through
 * GetDataSource each time it binds, and GetDatasource lists levels by that id. The first load sets
 * four localized column headers, registers the Name and Value columns for generated required-field
 * validation script, and binds the grid. The pageflag query value, when present, is lower-cased
 * into PageFlag.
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
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.AppraisalBase
{
    /// <summary>
    /// 跳转增加重要性等级列表页面
    /// </summary>
    public class EssentialityList : KDBasePage
    {
        protected CheckBox cbxContinueAdd;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("等级名称", "009036040658");//等级名称
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("等级数值", "009036040659");//等级数值
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("顺序号", "009036040660");//顺序号
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("等级说明", "009036040661");//等级说明
        }

        #region Member

        /// <summary>
        /// Group id passed to Essentiality.List; it is left unassigned when groupId is the literal
        /// text "null".
        /// </summary>
        private Guid _id;
        protected string PageFlag;

        #endregion

        #region OnLoad
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EssentialityList));//获取多语言资源
            // The comparison is with the string "null" as sent by the client, not with a missing
            // value.
            if (Request.QueryString["groupId"] != "null")
            {
                _id = new Guid(Request.QueryString["groupId"]);
            }
            if (Request.QueryString["pageflag"] != null)
            {
                PageFlag = Request.QueryString["pageflag"].ToString().ToLower();
            }
            if (!IsPostBack)
            {
                InitialGrid();
                this.dgItemList.RegisteRequireGenerateAttribute("Name", "Name");//注册list控件，生成相应的验证脚本
                // Column Name is paired with field Name, while column Value is paired with FValue.
                this.dgItemList.RegisteRequireGenerateAttribute("Value", "FValue");//注册list控件，生成相应的验证脚本
                dgItemList.DataBind();
            }
        }
        #endregion

        #region 获取数据
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            return Essentiality.List(_id);
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = sender as Kingdee.Web.UI.WebControls.KDGrid;
            dg.DataSource = GetDatasource();
            // Rows are keyed by the ID column of the table returned by Essentiality.List.
            dg.DataKeyField = "ID";
        }
        #endregion

        #region OnInit
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// The button captions are localized during Init, so they are set on every request,
        /// postbacks included.
        /// </summary>
        private void InitializeComponent()
        {

            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure.Text = HRResource.GetResource("确定", "009036040171");//确定
            this.btn_cancel.Text = HRResource.GetResource("取消", "009036039579");//取消
        }

        #endregion
    }
}
