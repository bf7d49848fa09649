/*
 * Lists the level scores of one level-score group in a grid. The group id, level type, action and
 * page flag are read from the query string on every request. The page checks whether the group is
 * referenced by a solution and, when the page is opened from the tree, shows a notice that levels
 * cannot be added or deleted. Grid rows come through the grid's `GetDataSource` event, which
 * queries the scores of `_id`.
 */
using System;
using System.Data;
using Kingdee.WeBFrameWork.Utility;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using System.Web.UI.WebControls;
using Kingdee.HR.Base.Control;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.AppraisalBase
{
    /// <summary>
    /// 等级分数列表。
    /// </summary>
    public class LevelScoreList : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_OK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_Cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_Cancel2;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.Label MessInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Recomputed on every request from the group id and level type.
        /// </summary>
        protected bool isRefFlag = false;//是否被引用标志
        /// <summary>
        /// Stays `Guid.Empty` when `groupId` is the literal string `null`.
        /// </summary>
        private Guid _id;
        protected string PageFlag;
        protected string straction = "";
        /// <summary>
        /// Defaults to 0 when `pageType` is absent or empty, and is cast to `LevelTypeEnum` for the
        /// reference check.
        /// </summary>
        protected int pageType;


        #region "//初始化填充DA"
        /// <summary>
        /// DataGrid 初始化函数
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 is left untouched; only headers 1 to 4 are localized.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("等级名称", "009036040658");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("分数", "009036040696");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("顺序号", "009036040660");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("等级说明", "009036040661");
        }
        #endregion

        #region "//页面载入函数"
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(LevelScoreList));
            if (Request.QueryString["groupId"] != "null")
            {
                _id = new Guid(Request.QueryString["groupId"]);
            }
            if ((Request.QueryString["pageType"] != null) && (Request.QueryString["pageType"] != ""))
            {
                pageType = Convert.ToInt32(Request.QueryString["pageType"]);
            }
            if (Request.QueryString["action"] != null)
            {
                straction = Request.QueryString["action"].ToString();
            }
            //页面跳转标志
            if (Request.QueryString["pageflag"] != null)
            {
                PageFlag = Request.QueryString["pageflag"].ToString().ToLower();
            }
            isRefFlag = LevelScoreGroup.IsExistRefSolution(_id, (LevelTypeEnum)pageType);
            if (!IsPostBack)
            {
                #region ** 按树节点方式查询且分组已被引用时，给出提示
                //当被引用时，不能做新增和删除操作
                if ((isRefFlag) && (Request["selectType"] != null) && (Request["selectType"] == "tree"))
                {
                    MessInfo.Text = HRResource.GetResource("（此分组已经被引用不能做新增和删除等级操作）", "009036040698");
                }
                #endregion
                InitialGrid();
                this.dgItemList.RegisteRequireGenerateAttribute("Name", "Name");
                this.dgItemList.RegisteRequireGenerateAttribute("Value", "FValue");
                // On the first load, binding raises the grid's `GetDataSource` event, which
                // `dgItemList_GetDataSource` answers.
                this.dgItemList.DataBind();
            }
        }

        #endregion

        #region "//获取当前分组的等级分数数据"
        /// <summary>
        /// 获取当前分组的等级分数数据
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            return LevelScore.List(_id);
        }

        #endregion

        #region "//从数据库中取值,把DA和数据源绑定起来"
        /// <summary>
        /// 绑定数据到DataGrid控件
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // `ID` is set as the key field, so row keys are the level-score ids.
            this.dgItemList.DataSource = GetDatasource();
            this.dgItemList.DataKeyField = "ID";
        }
        #endregion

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_OK.Text = HRResource.GetResource("确定", "009036039732");
            btn_Cancel.Text = HRResource.GetResource("取消", "009036039579");
            btn_Cancel2.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
    }
}
