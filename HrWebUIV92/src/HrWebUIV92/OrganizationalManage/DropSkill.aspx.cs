/*
 * Confirms and carries out the deletion of skills whose IDs arrive as a comma-separated
 * DeleteItemsID request parameter. The constructor hooks Page_Init, which loads resources and
 * wires the load and button handlers. On the first request, each skill is loaded and its
 * HTML-encoded name is added to a comma-joined list; a skill still linked to jobs sends the
 * browser to the error page instead. The confirm button loads the same IDs, calls Quash on each
 * and closes the dialog with a return flag set.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{	
	/// <summary>
	///职务技能　 的摘要说明。
	/// </summary>
	public class DropSkill : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;

		public DropSkill()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				string strDeleteItemsID = Page.Request.Params["DeleteItemsID"];
				// DeleteItemsID must be present for Split to work; empty segments from doubled or
				// trailing commas are skipped below.
				string[] arrayDeleteItemsID = strDeleteItemsID.Split(new char []{','});
				
				foreach(string sTempItemID in arrayDeleteItemsID)
				{
					if ((sTempItemID != null && sTempItemID != "" && sTempItemID != String.Empty))
					{
						Skill skill = new Skill(new Guid(sTempItemID));

						if(skill != null)
						{	
							if (skill.Jobs.Count > 0)
							{
								//ltwinload.Text在返回webbrowser后将不能再重写。因此直接跳至出错页面
								string errormsg = Server.UrlEncode(HRResource.GetResource("删除技能失败！", "009019029754"));
								// The message and detail are URL-encoded and joined with a tilde
								// into the error page's ErrMsg value.
								string simpmsg = Server.UrlEncode(HRResource.GetResource("技能", "009019029755")+skill.Name+HRResource.GetResource("已经被运用，不能删除！", "009019029756"));
								string jsstring = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+errormsg+"~"+simpmsg;
								// Redirect ends the response, so the first skill still in use
								// stops the loop and no list is shown.
								Response.Redirect(jsstring);
							}
						
							// A comma is added only between names, never before the first one.
							if(ltDeleteItemInfo.Text != "")
							{
								ltDeleteItemInfo.Text = ltDeleteItemInfo.Text + ",";
							}
							ltDeleteItemInfo.Text = ltDeleteItemInfo.Text + Server.HtmlEncode(skill.Name);

						}
						else
						{
							throw new Exception(sTempItemID);
						}
					}
				}
			}
		}
		#region 页面初始化
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
            PrepareResources(typeof(DropSkill));
			InitializeComponent();
		}
		#endregion 

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
			this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");

		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string strDeleteItemsID = Page.Request.Params["DeleteItemsID"];
			string[] arrayDeleteItemsID = strDeleteItemsID.Split(new char []{','});
			
			foreach(string sTempItemID in arrayDeleteItemsID)
			{
				if ((sTempItemID != null && sTempItemID != "" && sTempItemID != String.Empty))
				{
					Skill skill = new Skill(new Guid(sTempItemID));

					if(skill != null)
					{
						skill.Quash();
					}
					else
					{
						throw new Exception(sTempItemID);
					}
				}
			}
			this.WindowClose();

		}
		private void WindowClose()
		{
			ltscript.Text="m_dictReturn = true;window.close();";
		}
	}
}
