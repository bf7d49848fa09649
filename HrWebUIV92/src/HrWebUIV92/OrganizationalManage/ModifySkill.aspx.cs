/*
 * Renames one skill in a dialog. Page_Load parses the skill ID from the selectedid query value on
 * every request, because lbSure_Click needs it and the field is not kept across postbacks; it
 * fills the textbox only on the first load. On confirm, an unchanged name just closes the dialog.
 * A new name is checked against the other skills of the same category, then saved, and the outcome
 * is reported by script written to lbscript.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.CommonModule;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.OrganizationalManage
{
	public class ModifySkill : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.TextBox txtSkillName;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        private Guid m_skillid;

        /// <summary>
        /// Page_Init is attached in the constructor so InitializeComponent wires the click and load
        /// handlers before those events are raised.
        /// </summary>
        public ModifySkill()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ModifySkill));
            // A missing or non-Guid selectedid throws here, on every request.
            m_skillid = new Guid(Request.QueryString["selectedid"]);
			if(!IsPostBack)
			{
				Skill skill = new Skill( m_skillid );
				txtSkillName.Text = skill.Name;
			}
		}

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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
			this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
			this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
		}
		#endregion

        private void lbSure_Click(object sender, EventArgs e)
        {
            string skillname = txtSkillName.Text;
            Skill curskill = new Skill(m_skillid);
            // Equal names skip both the duplicate check and the update, and fall through to the
            // close script at the end.
            if (skillname != curskill.Name)
            {
                SkillCategory category = curskill.Category;
                // Exact, case-sensitive comparison with every skill in the category; the skill
                // being edited cannot match, because its stored name differs from the new one.
                foreach (Skill item in category.Skills)
                {
                    if (item.Name == skillname)
                    {
                        string errmsg = Server.UrlEncode(HRResource.GetResource("新建技能出错！", "009019030134"));
                        string errmsg1 = Server.UrlEncode(HRResource.GetResource("该技能已经存在，不能修改！", "009019030135"));
                        // The error page receives two URL-encoded messages joined by '~' in its
                        // ErrMsg value; MsgWindow opens it with the localized title.
                        string errmsg2 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="
                            + errmsg + "~" + errmsg1 + "\"";
                        lbscript.Text = "MsgWindow(" + errmsg2 + ",'" + HRResource.GetResource("操作出错 ", "009019030136") + "');";
                        return;
                    }
                }
                try
                {
                    curskill.Update(skillname);
                    // Same closing script as the unchanged-name path, written only after Update
                    // returns without throwing.
                    lbscript.Text = "m_dictReturn=true;window.close();";
                }
                catch (Exception error)
                {
                    string errmsg = Server.UrlEncode(HRResource.GetResource("新建技能出错！", "009019030134"));
                    // The exception's own message becomes the second part of the error text.
                    string errmsg1 = Server.UrlEncode(error.Message);
                    string errmsg2 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="
                        + errmsg + "~" + errmsg1 + "\"";
                    lbscript.Text = "MsgWindow(" + errmsg2 + ",'" + HRResource.GetResource("操作出错 ", "009019030136") + "');";
                    return;
                }
            }
            lbscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
