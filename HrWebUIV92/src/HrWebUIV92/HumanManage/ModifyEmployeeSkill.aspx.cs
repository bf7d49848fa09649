 /*
  * Dialog that edits one employee's level for one skill. The selectedid query value holds the
  * employee GUID and the skill GUID separated by a comma, and it is parsed on every request. The
  * first load shows the current level and skill name. Confirm parses the level as a byte, calls
  * Employee.UpdateSkill and closes the window with m_dictReturn set to true.
  */
 using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;


namespace HrWebUIV92.HumanManage
{
	///<summary>
	///功能描述：修改技能水平
	///创建时间： 2005-1-3
	///</summary>
	public class ModifyEmployeeSkill : KDBasePage
	{ 	
		#region 控件定义
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.Label lbskillname;
		protected System.Web.UI.WebControls.TextBox txtLevel;
		protected System.Web.UI.WebControls.Literal ltscript;
        private System.Guid m_emid = new Guid();
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        private System.Guid m_skillid = new Guid();
		#endregion

		/// <summary>
		/// 页面功能:初始化
		/// 开始时间:2005-01-03
		/// 完成时间:2005-01-03
		/// </summary>
		public ModifyEmployeeSkill()
		{
			// The constructor attaches Page_Init instead of overriding OnInit, and Page_Init in
			// turn wires the Load and Click handlers.
			Page.Init += new System.EventHandler(this.Page_Init);
		}

		/// <summary>
		/// 页面功能:初始化界面
		/// 开始时间:2004-09-16
		/// 完成时间:2004-09-16
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ModifyEmployeeSkill));
			// 在此处放置用户代码以初始化页面
			string ss = Request.QueryString["selectedid"];
			// A missing selectedid throws on Split, and a value with fewer than two parts throws
			// on the index.
			string[] strS = ss.Split(',');
			this.m_emid = new Guid(strS[0]);
			this.m_skillid = new Guid(strS[1]);

			if (!IsPostBack)
			{
				this.RegularExpressionValidator2.ErrorMessage = HRResource.GetResource("级别只有1-5级", "009019032474");
				this.RequiredFieldValidator2.ErrorMessage = HRResource.GetResource("级别不能为空！", "009019032473");

				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee em = new Employee(this.m_emid);		
				SkillCollection skills = em.Skills;
				// If no skill of the employee has the requested id, the level box and the skill
				// name stay blank.
				foreach (Skill skill in skills)
				{
					if (skill.ID == this.m_skillid)
					{
						this.txtLevel.Text = skill.Level.ToString();
						this.lbskillname.Text = skill.Name;
						break;
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
		#endregion

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            // byte.Parse accepts only 0 to 255 and throws on anything else. The page's validators
            // carry the messages for an empty level and for levels outside 1 to 5.
            byte lvel = byte.Parse(this.txtLevel.Text);
            Employee em = new Employee(this.m_emid);
            em.UpdateSkill(this.m_skillid, lvel);
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
