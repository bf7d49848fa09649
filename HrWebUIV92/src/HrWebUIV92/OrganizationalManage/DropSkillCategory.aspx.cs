/*
 * Code-behind for a dialog that deletes the skill category named by the skillcategoryid
 * query-string GUID. Page_Load blocks the delete up front: if the category still holds any skill,
 * it redirects to the error page and names the category, so the dialog works only for empty
 * categories. The confirm button loads the category again, calls Quash, and writes script that
 * closes the window with m_dictReturn set.
 */
using System;
using System; 
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.Web.Utils;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem ;
using Kingdee.ERP.HRMS.WebUI;
using System.Resources;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	///	功能描述：页面关闭窗口前效验技能类型是否可以删除
	/// 开发日期： 2005-07-01
	/// </summary>
    public class DropSkillCategory : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        #region "构造函数和事件"
        public DropSkillCategory()
        {
            // Page_Init wires the handlers and button captions, so it has to be attached before
            // Init fires.
            this.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(DropSkillCategory));
            // 在此处放置用户代码以初始化页面
            System.Guid skillcategoryid=new System.Guid(Request.QueryString["skillcategoryid"]);
            SkillCategory skillCategory=new SkillCategory(skillcategoryid);
            // The check runs on every load, postbacks included, so a confirm click is also refused
            // if the category gained a skill after the dialog opened.
            if(skillCategory.Skills.Count>0)
            {
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("删除技能类型失败！", "009019029758"));
                // The detail is a localized prefix, the category name and a localized suffix. It
                // is URL-encoded and then joined to the title with '~'.
                string detailErr = Server.UrlEncode(HRResource.GetResource("技能类型", "009019029759")+skillCategory.Name+HRResource.GetResource("已有技能，请将技能删除后再删除该类型！", "009019029760"));
                string strRedirect = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + detailErr;
                Response.Redirect(strRedirect); 
            }
        }
        #endregion 

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            //资源初始化
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");

        }
        #endregion

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void WindowClose()
        {
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            System.Guid skillcategoryid=new System.Guid(Request.QueryString["skillcategoryid"]);
            SkillCategory skillCategory=new SkillCategory(skillcategoryid);
            // Quash runs without its own skill count check, because the guard in Page_Load has
            // already passed earlier in this same request.
            skillCategory.Quash();
            WindowClose();
        }
    }
}
