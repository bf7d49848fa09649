/*
 * Confirms and deletes one level-score group whose id comes from the groupId parameter. The first
 * load stores that id in ViewState and shows the group's name. On the save postback, deletion is
 * refused while the group still holds score levels or is referenced by a solution of the level
 * type given in pageType. A refusal sends the user to the shared error page with a message pair
 * joined by "~"; otherwise the group is deleted and the window closes with a true result.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.AppraisalBase
{
    // {19809394-1DDF-45cb-AA0E-A5EBC291672D}
    public class LevelScoreGroupDrop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.LinkButton lbnSave;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region 属性
        /// <summary>
        /// Parsed from the query string on every request, postbacks included, and 0 when absent; it
        /// is cast to LevelTypeEnum for the reference check.
        /// </summary>
        protected int pageType;
        protected Guid GroupID
        {
            get
            {
                // No fallback: if groupId was missing on first load, nothing was stored, and this
                // getter throws.
                return new  Guid(ViewState["GroupID"].ToString());
            }
            set
            {
                ViewState["GroupID"] = value;
            }
        }
        #endregion

        #region 页面事件

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(LevelScoreGroupDrop));

            if (this.Request.QueryString["pageType"] != null && this.Request.QueryString["pageType"] != "")
            {
                // Convert.ToInt32 throws FormatException for non-numeric text.
                this.pageType = Convert.ToInt32(this.Request.QueryString["pageType"]);
            }

            if (!IsPostBack)
            {
                // 本页面需要有传入的上下文
                if (this.Request.Params["groupId"] == null || this.Request.Params["groupId"] == "")
                    return;
                this.GroupID = new Guid(Request.Params["groupId"]);

                LevelScoreGroup levScoreGroup = new LevelScoreGroup(this.GroupID);
                // The name is HTML-encoded before it is shown.
                ltDeleteItemInfo.Text = Server.HtmlEncode(levScoreGroup.Name);
            }
        }
        #endregion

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
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级", "009036040665");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            // The checks run in this order, score levels first and then solution references, so
            // the error page names the first reason that blocks deletion.
            if (LevelScoreGroup.IsExistLevelScore(GroupID))
            {
                //提示错误信息
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="
                    + Server.HtmlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("分组下存在分数等级不能删除！", "009036040678")) + "~"
                    + Server.HtmlDecode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先删除该分组下的分数条目，再删除该分组！", "009036040677")));
                return;
            }

            if (LevelScoreGroup.IsExistRefSolution(this.GroupID, (LevelTypeEnum)this.pageType))
            {
                //提示错误信息
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="
                    + Server.HtmlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("分组已被方案引用不能删除！", "009036040679")) + "~");
                return;
            }

            try
            {
                LevelScoreGroup levScoreGroup = new LevelScoreGroup(this.GroupID);
                levScoreGroup.Delete();
            }
            catch (Exception ec)
            {
                // Here the title and the exception text are URL-encoded so that they travel as a
                // single query-string value.
                string strErrTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除失败！", "009036040002"));
                string strErrMsg = Server.UrlEncode(ec.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrTitle + "~" + strErrMsg;
                Response.Redirect(url);
                return;
            }
            WindowClose();
        }

        private void WindowClose()
        {
            // Tells the opener that the deletion happened and closes the dialog.
            ltscript.Text = "m_dictReturn =true; window.close();";
        }

    }
}
