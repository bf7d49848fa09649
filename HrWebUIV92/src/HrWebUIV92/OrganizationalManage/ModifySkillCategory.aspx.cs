/*
 * Renames the skill category whose ID is in the "skillid" query string. The first load fills the
 * textbox with the current name. The link button rejects a new name already used by another
 * category with the same position-system key, by redirecting to an error page. Otherwise it saves
 * the name and writes script that closes the dialog with m_dictReturn set to true. The constructor
 * hooks Page_Init, which wires the handlers and sets localized button captions.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// ModifySkillCategory 的摘要说明。
	/// </summary>
	public class ModifySkillCategory : Kingdee.HR.Base.KDBasePage
	{
	      /// <summary>
		/// 需要导入的变量
		/// 技能类别ID
		/// </summary>
		private Guid m_skillcategoryid;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.TextBox txtSkillName;
		protected System.Web.UI.WebControls.Literal lbscript;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;

		public ModifySkillCategory()
		{
			Page.Init +=new EventHandler(Page_Init);
		}
		#region 页面初始化    
		private void Page_Load(object sender, System.EventArgs e)
		{		
			this.PrepareResources(typeof(ModifySkillCategory));
			//解析URL参数
			m_skillcategoryid = new Guid(Request.QueryString["skillid"]);

			if(!IsPostBack)//初始化参数
			{
				SkillCategory skcategory=new SkillCategory(m_skillcategoryid);
				this.txtSkillName.Text=skcategory.Name;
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			#region 控件多语化
			//------------开始-------------
			this.btn_sure_1.Text = HRResource.GetResource("确定","009019027594");
			this.btn_cancel_1.Text = HRResource.GetResource("取消","009019027595");
			//-------------结束------------

			#endregion
		}
		#endregion

		/// <summary>
		/// The close script is also written when the name is unchanged. In that case no update is
		/// made.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			string txtskillname=this.txtSkillName.Text;
			SkillCategory skcategory = new SkillCategory(m_skillcategoryid);
			if (txtskillname != skcategory.Name)//如果是修改成和原来的值一样，不进行检查
			{
				// Duplicates are looked for only among categories sharing this category's
				// PositionSystemKey. Names are compared with case-sensitive equality.
				SkillCategoryCollection skillcategoryCol=SkillCategory.List(skcategory.PositionSystemKey);
				foreach (SkillCategory skc in skillcategoryCol)
				{
					if (skc.Name == txtskillname)
					{
						string msg1 = Server.UrlEncode(HRResource.GetResource("新增技能类型出错！","009019029645"));
						string msg2 = Server.UrlEncode(HRResource.GetResource("该技能类型已经存在！","009019029644"));
						// The title and message are URL-encoded and joined with "~" into the
						// ErrMsg parameter of the error page.
						string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + msg1 + "~" + msg2;
						// The redirect ends the response, so no update runs and no close script is
						// written.
						Response.Redirect(url);
						return;
					}
				}
				skcategory.Update(this.txtSkillName.Text);
			}
			//关闭窗口 and 刷新父窗口
			lbscript.Text = "m_dictReturn=true;window.close();";
		}
	}
}
