/*
 * Asks for confirmation before deleting an organization chart scheme, then deletes it when the
 * user confirms. The "id" request value carries three parts joined by '|': a creator id, a second
 * value and the current user id. Page_Load reads all three on first load to choose the prompt, but
 * the confirm handler uses only the first part. After a successful delete, WindowClose writes
 * script that sets m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 删除组织架构图界面
    /// </summary>
    public class DropOrgView : KDBasePage
    {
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        #endregion
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltTitle;
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(DropOrgView));
            if (!IsPostBack)
            {
                // The value needs at least three '|'-separated parts, or the indexing below
                // throws. For "u1|s|admin", creatorId is "u1", st is "s" and currentId is "admin".
                string p = Request["id"].ToString();
                string[] idlist = p.Split('|');
                string title = OrganizationalUnit.GetOrgViewName(idlist[0]);
                //得到创建者
                string creatorId = idlist[0].Trim();
                string st = idlist[1].Trim();
                string currentId = idlist[2].Trim();
                //如果是administrator用户
                if (currentId == "admin")
                {
                    // Only an "admin" caller gets a chosen prompt. The right check selects between
                    // the plain confirmation and the warning that another user created the scheme.
                    // For any other caller ltTitle keeps the text from the markup.
                    bool bl =  OrganizationalUnit.HasOrgViewOperRight(creatorId, st);
                    if (bl)
                    {
                        ltTitle.Text = HRResource.GetResource("是否删除所选的组织架构图","009019029705");
                    }
                    else
                    {
                        ltTitle.Text = HRResource.GetResource("该组织架构图方案为其它用户建立的方案，是否确认要删除？", "009019029707");
                    }           

                }
                // This runs for every caller, whichever prompt ltTitle shows.
                ltDeleteItemInfo.Text = title;   //有无权限都要显示title

            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string id = Request["id"].ToString();
            string[] idLst = id.Split('|');//删除架构图时只按id来删
             
            // Only the first part is passed to the delete. WindowClose runs only if DeleteOrgView
            // returns without throwing.
            OrganizationalUnit.DeleteOrgView(idLst[0]);
            WindowClose();
        }

        private void WindowClose()
        {
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
