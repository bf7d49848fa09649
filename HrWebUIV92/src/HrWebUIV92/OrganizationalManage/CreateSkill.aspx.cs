/*
 * Code-behind for a dialog that adds a skill to the skill category whose GUID comes in the
 * skillcategoryid query-string value. Page_Load reads that ID on every request, and lbSure_Click
 * runs after it. The click rejects a name that already exists in the category; otherwise it calls
 * Skill.Create. It replies through client script written into lbscript: with the repeat box
 * unchecked the dialog closes, and when it is checked the name is cleared and the dialog stays
 * open for the next entry.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem ;
using Kingdee.ERP.HRMS.Common ;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	///	功能描述： 创建技能
	/// 开发日期：2005-7-1
	/// </summary>
	public class CreateSkill : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.Label level;
        protected System.Web.UI.WebControls.TextBox gradename;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.CheckBox inputRepeat;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        /// <summary>
        /// Category that receives the new skill. Page_Load sets it on every request, and ASP.NET
        /// raises Load before postback events, so lbSure_Click always sees it filled.
        /// </summary>
        private System.Guid m_skillcategoryid;
        protected KDErpButton btnOK;
        protected KDErpButton imgCancel;

        #region "构造函数和事件"
        public CreateSkill()
        {
            // Page_Init wires the Load and click handlers and sets the button captions, so it must
            // be attached here, before Init fires.
            this.Init += new EventHandler(Page_Init);
        }

        // 主要事件

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(CreateSkill));
            // 在此处放置用户代码以初始化页面
            m_skillcategoryid = new Guid(Request.QueryString["skillcategoryid"]);

            inputRepeat.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009019027590");
            // Cleared on every load so that script from an earlier postback, such as
            // window.close(), is not sent again.
            lbscript.Text = "";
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            //资源初始化
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019028956"); 
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
		}
		#endregion

		#region 私有方法
		private void lbSure_Click(object sender, System.EventArgs e)
		{
			//取得技能等级名称信息
			string gradenameStr=gradename.Text;

			//判断技能是否存在
			 SkillCategory skillCategory =new SkillCategory(m_skillcategoryid); 
			 // Names are compared with an exact, case-sensitive match against every skill in the
			 // category. An existing 'Welding' blocks 'Welding' but not 'welding' or 'Welding '.
			 foreach(Skill skill in skillCategory.Skills)
			 {
				if(skill.Name== gradenameStr)
				{
                    string strErrMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建技能出错！", "009019029637"));	// "新建技能出错！");
                    string deatailErr = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该技能已经存在，不能新建！", "009019029638")); // "该技能已经存在，不能新建！");
                    // The title and the detail text are joined with '~' into one ErrMsg value for
                    // the error page, which is opened through DialogBox.aspx by the emitted
                    // MsgWindow call.
                    string strUrl = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + deatailErr + "\"";
                    lbscript.Text = "MsgWindow(" + strUrl + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(", 操作出错 ", "009019029639") + "');";
					return;	
				}
			 }
			#region 执行创建
			
			//创建技能
			try
			{
                // Any exception from creation sends the browser to the error page with the
                // localized title and the exception text joined by '~'.
                Skill.Create(m_skillcategoryid, gradenameStr);
			}
			catch (Exception exp)
			{
                string strErrMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建技能有误！", "009019029640"));	// "新建技能有误！");
				string detailErr = exp.Message;
				string strRedirect = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + detailErr;
				Response.Redirect(strRedirect);
				
				return;
			}


            if (!inputRepeat.Checked)
            {
				lbscript.Text= "m_dictReturn=true;window.close();";
			}
			else
            {	
                // 重置
                gradename.Text = "";
                // m_dictReturn=true is emitted in both branches; only the single-entry branch also
                // closes the window.
                lbscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功", "009019028029") + "');"
                                          + "m_dictReturn=true;";
			}
			return;

			#endregion
		}

		#endregion
	}
}
